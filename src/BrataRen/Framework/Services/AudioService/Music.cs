/// <summary>
/// The music tracks to choose from: the menu theme or the in-game one.
/// </summary>
public enum Music
{
	Menu,
	InGame
}
