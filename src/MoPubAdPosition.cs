/// <summary>
/// Ad positions on screen: four corners, top and bottom centre, or centred.
/// </summary>
public enum MoPubAdPosition
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight,
}
