/// <summary>
/// Supported languages; NONE is the zero default.
/// </summary>
public enum Language {
	NONE,
	DE,
	EN,
	ES,
	FR,
	IT,
	PT_BR,
	RU,
	TR,
}
