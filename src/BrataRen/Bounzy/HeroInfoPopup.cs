/*
 * A single scene instance shows a hero's localized name and text, with a sprite loaded from
 * Resources. Closing plays a tap sound and hides the container; the popup object itself stays
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

namespace BrataRen.Bounzy
{
	// The in-game popup that tells what a hero does.
	public class HeroInfoPopup : MonoBehaviour
	{
		public static HeroInfoPopup Instance { get; private set; }

		public GameObject container;
		public TextMeshProUGUI heroName;
		public TextMeshProUGUI heroInfo;
		public Image heroImage;
		public Button closeButton;

		private void Awake()
		{
			// Instance is the most recently awakened popup and stays unset until Awake has run.
			Instance = this;
			closeButton.onClick.AddListener(ClosePopup);
		}

		public void OpenPopup(string name, string info, string infoImage)
		{
			// name and info are localization terms, not display text.
			heroName.text = ScriptLocalization.Get(name);
			heroInfo.text = ScriptLocalization.Get(info);
			// infoImage is a Resources path. A path that matches nothing leaves the sprite null.
			heroImage.sprite = Resources.Load<Sprite>(infoImage);
			container.SetActive(true);
		}

		private void ClosePopup()
		{
			GameServices.GetAudioService().PlayEffect("uitap");
			container.SetActive(false);
		}
	}
}
