using UnityEngine;

// Badge pictures by badge id, from Resources/Sprites/Badges/<id>; null where none exists.
public class BadgeVisualFactory
{
	public static BadgeVisualFactory Instance { get; } = new BadgeVisualFactory();

	public Sprite GetBadgeSprite(int badge)
	{
		return Resources.Load<Sprite>("Sprites/Badges/" + badge);
	}
}
