/*
 * Sets the badge image's sprite from the badge number through BadgeVisualFactory.
 */
using UnityEngine;
using UnityEngine.UI;

// Shows one badge.
public class BadgeViewController : MonoBehaviour
{
	public Image badgeImage;

	public void Init(int badge)
	{
		badgeImage.sprite = BadgeVisualFactory.Instance.GetBadgeSprite(badge);
	}
}
