/*
 * Shows the frontline and backside hero units that were last added, with each one's icon, Damage
 * value and an info button. On enable it subscribes to the two button clicks and to the
 * EventBridge hero-added events, and caches the unlocked heroes of each type. Each hero-added
 * handler reads the entity from the event data's "entity" key, stores its hero data, and updates
 * the image and power text. The first frontline event after enabling also runs ContainerStatus,
 * which reveals buttons and animators according to the unlocked counts. The click handlers open
 * the info popup from the data stored by those events.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Entitas;
using BrataRen.ALDATIA;
using BrataRen.Framework.Bridge;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Services.Database;

namespace BrataRen.ALDATIA
{
    public class HeroManager : MonoBehaviour 
	{

		/// <summary>
		/// Unlocked heroes of each type. Only their counts are used, to decide which buttons and
		/// animators are shown.
		/// </summary>
		private HeroUnitData[] frontlineHeroes;
		private HeroUnitData[] backsideHeroes;

		public Button frontlineButton;
		public Button backsideButton;

		public Image frontlineImage;
		public Image backsideImage;
		public TextMeshProUGUI frontlinePower;
		public TextMeshProUGUI backsidePower;

		public Animator frontlineAnim;
		public Animator backsideAnim;

		public GameObject powerFrontline;
		public GameObject powerBackside;

		/// <summary>
		/// Set false on each enable and true by ContainerStatus, so ContainerStatus runs at most
		/// once per enable.
		/// </summary>
		bool firstCheck;

		/// <summary>
		/// Hero data of the latest added units. The hero-added handlers set it and the click
		/// handlers read it to fill the info popup.
		/// </summary>
		HeroUnitData frontData,backData;

		private void OnEnable () 
		{

			frontlineButton.onClick.AddListener (OnFrontlineButtonClicked);
			backsideButton.onClick.AddListener (OnBacksideButtonClicked);

			EventBridge<HeroEvent>.AddListener (HeroEvent.AddedFrontline,OnFrontlineHeroAdded);
			EventBridge<HeroEvent>.AddListener (HeroEvent.AddedBackside,OnBacksideHeroAdded);

			firstCheck = false;

			// The counts are taken when the component is enabled, so heroes unlocked while it
			// stays enabled are counted only at the next enable.
			frontlineHeroes = HeroUnitUtils.GetUnlockedHeroUnitsOfType (HeroUnitType.Frontline);
			backsideHeroes = HeroUnitUtils.GetUnlockedHeroUnitsOfType (HeroUnitType.Backside);
		}

		/// <summary>
		/// A button appears once at least one hero of its type is unlocked, and an animator once at
		/// least two are. Nothing here hides them again; OnDisable hides only the animators.
		/// </summary>
		void ContainerStatus()
		{
			firstCheck = true;
			if (frontlineHeroes.Length > 0) 
			{
				frontlineButton.gameObject.SetActive (true);
			}

			if (backsideHeroes.Length > 0) 
			{
				backsideButton.gameObject.SetActive (true);
			}

			if (frontlineHeroes.Length > 1) 
			{
				frontlineAnim.gameObject.SetActive (true);
			}

			if (backsideHeroes.Length > 1) 
			{
				backsideAnim.gameObject.SetActive (true);
			}
			ClosePowers ();
		}

		/// <summary>
		/// Hides both power labels, then shows them again 0.4 seconds later through a LeanTween
		/// delayed call, so the labels blink after a change.
		/// </summary>
		void ClosePowers()
		{
			powerFrontline.SetActive (false);
			powerBackside.SetActive (false);
			LeanTween.delayedCall (0.4f, OpenPowers);
		}

		void OpenPowers()
		{
			powerFrontline.SetActive (true);
			powerBackside.SetActive (true);
		}

		void OnFrontlineHeroAdded(Dictionary<string, object> data)
		{
			Entity entity = (Entity)data ["entity"];

			// Turning the animator's object off and on again restarts its animation, so the cue
			// replays for each new hero when more than one is unlocked.
			if (frontlineHeroes.Length>1) 
			{
				frontlineButton.gameObject.SetActive (true);
				frontlineAnim.gameObject.SetActive (false);
				frontlineAnim.gameObject.SetActive (true);
				ClosePowers ();
			}
			// Only the frontline handler triggers ContainerStatus. Backside additions alone do
			// not.
			if (!firstCheck)
				ContainerStatus ();

			frontData = entity.frontlineHeroUnit.value;
			// The icon field is used as a Resources path, so the sprite must sit under a Resources
			// folder at that path.
			frontlineImage.sprite = Resources.Load<Sprite>(entity.frontlineHeroUnit.value.icon);
			frontlinePower.text = entity.frontlineHeroUnit.value.Damage.ToString();
		}

		void OnBacksideHeroAdded(Dictionary<string, object> data)
		{
			Entity entity = (Entity)data ["entity"];

			backData = entity.backsideHeroUnit.value;
			backsideImage.sprite = Resources.Load<Sprite>(entity.backsideHeroUnit.value.icon);
			backsidePower.text = entity.backsideHeroUnit.value.Damage.ToString();

			if (backsideHeroes.Length > 1) 
			{
				backsideButton.gameObject.SetActive (true);
				backsideAnim.gameObject.SetActive (false);
				backsideAnim.gameObject.SetActive (true);
				ClosePowers ();
			}
		}

		void OnFrontlineButtonClicked()
		{
			ALDATIA.AnalyticsUtils.SendUIEvent ("hero_unit_info", "ingame_menu");
			HeroInfoPopup.Instance.OpenPopup (frontData.name, frontData.info, frontData.infoImage);
		}

		void OnBacksideButtonClicked()
		{
			ALDATIA.AnalyticsUtils.SendUIEvent ("hero_unit_info", "ingame_menu");
			HeroInfoPopup.Instance.OpenPopup (backData.name, backData.info, backData.infoImage);
		}

		private void OnDisable () 
		{
			frontlineButton.onClick.RemoveListener (OnFrontlineButtonClicked);
			backsideButton.onClick.RemoveListener (OnBacksideButtonClicked);

			frontlineAnim.gameObject.SetActive (false);
			backsideAnim.gameObject.SetActive (false);

			// The bridge listeners are removed only while the shared pool and its game context
			// still exist.
			if (Pools.sharedInstance != null && Pools.sharedInstance.game != null)
			{
				EventBridge<HeroEvent>.RemoveListener (HeroEvent.AddedFrontline,OnFrontlineHeroAdded);
				EventBridge<HeroEvent>.RemoveListener (HeroEvent.AddedBackside,OnBacksideHeroAdded);
			}
		}

		private void OnDestroy () 
		{
			// Repeats the OnDisable teardown. Removing a UnityEvent listener that is already gone
			// has no effect.
			frontlineButton.onClick.RemoveListener (OnFrontlineButtonClicked);
			backsideButton.onClick.RemoveListener (OnBacksideButtonClicked);

			frontlineAnim.gameObject.SetActive (false);
			backsideAnim.gameObject.SetActive (false);

			if (Pools.sharedInstance != null && Pools.sharedInstance.game != null)
			{
				EventBridge<HeroEvent>.RemoveListener (HeroEvent.AddedFrontline,OnFrontlineHeroAdded);
				EventBridge<HeroEvent>.RemoveListener (HeroEvent.AddedBackside,OnBacksideHeroAdded);
			}
		}

	}
} // namespace
