/*
 * Drives the in-game hero panel. On enable it reads the unlocked frontline and backside heroes. It
 * shows a type's info button when at least one hero of that type is unlocked, and its animator
 * when more than one is, and it subscribes to the hero-added events. Each event stores the placed
 * hero's data and swaps the button icon and damage text. For types with more than one hero it also
 * restarts the animator and blinks the power labels off for 0.4 seconds through ClosePowers. The
 * stored data is what a button tap passes to the shared info popup, and OnDisable and OnDestroy
 * undo the subscriptions and hide both animators.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BrataRen.Framework.Bridge;
using UnityEngine.Events;
using Entitas;

namespace BrataRen.Bounzy
{
	public class HeroManager : MonoBehaviour
	{	
		/// <summary>
		/// Fetched again on each enable; only their lengths are used, to decide which buttons and
		/// animators to show.
		/// </summary>
		private HeroUnitData[] frontlineHeroes;
		private HeroUnitData[] backsideHeroes;

		public Button frontlineButton;
		public Button backsideButton;
		public Image frontlineImage;
		public Image backsideImage;
		public TMPro.TextMeshProUGUI frontlinePower;
		public TMPro.TextMeshProUGUI backsidePower;
		public Animator frontlineAnim;
		public Animator backsideAnim;
		public GameObject powerFrontline;
		public GameObject powerBackside;
		/// <summary>
		/// Records whether ContainerStatus has run since the last enable, so a frontline event can
		/// run it late if it has not.
		/// </summary>
		private bool firstCheck;
		private HeroUnitData frontData;
		private HeroUnitData backData;
		


		private void OnEnable() 
		{
			frontlineButton.onClick.AddListener(OnFrontlineButtonClicked);
			backsideButton.onClick.AddListener(OnBacksideButtonClicked);

			EventBridge.AddListener(HeroEvent.AddedFrontline, OnFrontlineHeroAdded);
			EventBridge.AddListener(HeroEvent.AddedBackside, OnBacksideHeroAdded);
			firstCheck = false;
			frontlineHeroes = HeroUnitUtils.GetUnlockedHeroUnitsOfType(HeroUnitType.Frontline);
			backsideHeroes = HeroUnitUtils.GetUnlockedHeroUnitsOfType(HeroUnitType.Backside);
			ContainerStatus();
		}

		private void ContainerStatus(){
			firstCheck = true;
			// Buttons are only ever switched on in this class; with an empty array the button
			// keeps whatever state the scene gives it.
			if(frontlineHeroes.Length > 0)
			{
				frontlineButton.gameObject.SetActive(true);
			}
			if(backsideHeroes.Length > 0)
			{
				backsideButton.gameObject.SetActive(true);
			}

			// Example: two unlocked frontline heroes (Length 2) turn the animator on; a single one
			// does not.
			if(frontlineHeroes.Length > 1)//Se cuanto son las unidade de choque
			{
				frontlineAnim.gameObject.SetActive(true);
			}
			if(backsideHeroes.Length > 1)//Se cuanto son las unidade trasera
			{
				backsideAnim.gameObject.SetActive(true);
			}
			ClosePowers();
		}
		private void ClosePowers()
		{
			//Rutina para cerrar y abrir poderes
			powerFrontline.SetActive(false);
			powerBackside.SetActive(false);
			// LeanTween calls OpenPowers after 0.4 seconds, so the labels vanish briefly and come
			// back; each call here schedules its own OpenPowers.
			LeanTween.delayedCall(0.4f, OpenPowers);
		}
		private void OpenPowers()
		{
			powerFrontline.SetActive(true);
			powerBackside.SetActive(true);
		}
		private void OnFrontlineHeroAdded(string iEventType, Dictionary<string, object> data)
		{
			// The payload must carry the entity under the "entity" key; a missing key throws
			// KeyNotFoundException and any other type fails the cast.
			var entity = (Entity)data["entity"];

			if(frontlineHeroes.Length > 1)
			{
				frontlineButton.gameObject.SetActive(true);
				frontlineAnim.gameObject.SetActive(false);//Se resetea la animacion que llamo este metodo
				frontlineAnim.gameObject.SetActive(true);
				ClosePowers();
			}
			if(!firstCheck)
			{
				//Por si no se entro al inicio y se le pregunta en el medio del juego si se puede poner la animacion.
				ContainerStatus();
			}
			
			//Change main button sprite
			frontData = entity.frontlineHeroUnit.value;
			// Resources.Load finds the sprite by the icon path stored on the hero data and returns
			// null when no such asset exists.
			frontlineImage.sprite = Resources.Load<Sprite>(entity.frontlineHeroUnit.value.icon);
			frontlinePower.text = entity.frontlineHeroUnit.value.Damage.ToString();
		}

		private void OnBacksideHeroAdded(string iEventType, Dictionary<string, object> data)
		{
			var entity = (Entity)data["entity"];
			// Unlike the frontline handler, the data is stored before the animator check, and
			// there is no ContainerStatus fallback here.
			backData = entity.backsideHeroUnit.value;
			backsideImage.sprite = Resources.Load<Sprite>(entity.backsideHeroUnit.value.icon);
			backsidePower.text = entity.backsideHeroUnit.value.Damage.ToString();

			if(backsideHeroes.Length > 1)
			{
				backsideButton.gameObject.SetActive(true);
				backsideAnim.gameObject.SetActive(false);//Se resetea la animacion que llamo este metodo.
				backsideAnim.gameObject.SetActive(true);
				ClosePowers();
			}
		}


		// The buttons show on enable, before a hero of their type has come into play; a tap then
		// opens nothing.
		private void OnFrontlineButtonClicked()
		{	
			if (frontData == null) return;
			AnalyticsUtils.SendUIEvent("hero_unit_info", "ingame_menu");
			HeroInfoPopup.Instance.OpenPopup(frontData.name,frontData.info,  frontData.infoImage);
		}

		private void OnBacksideButtonClicked()
		{
			if (backData == null) return;
			AnalyticsUtils.SendUIEvent("hero_unit_info", "ingame_menu");
			HeroInfoPopup.Instance.OpenPopup(backData.name,backData.info,  backData.infoImage);
		}
		
		private void OnDisable()
		{
			frontlineButton.onClick.RemoveListener(OnFrontlineButtonClicked);
			backsideButton.onClick.RemoveListener(OnBacksideButtonClicked);

			frontlineAnim.gameObject.SetActive(false);
			backsideAnim.gameObject.SetActive(false);

			// The EventBridge listeners are removed only while the shared pool and its game
			// context both exist; when either is null this step is skipped.
			if(Pools.sharedInstance != null && Pools.sharedInstance.game != null)
			{
				EventBridge.RemoveListener(HeroEvent.AddedFrontline, OnFrontlineHeroAdded);
				EventBridge.RemoveListener(HeroEvent.AddedBackside, OnBacksideHeroAdded);
			}
		}

		private void OnDestroy()
		{
			frontlineButton.onClick.RemoveListener(OnFrontlineButtonClicked);
			backsideButton.onClick.RemoveListener(OnBacksideButtonClicked);

			frontlineAnim.gameObject.SetActive(false);
			backsideAnim.gameObject.SetActive(false);

			if(Pools.sharedInstance != null && Pools.sharedInstance.game != null)
			{
				EventBridge.RemoveListener(HeroEvent.AddedFrontline, OnFrontlineHeroAdded);
				EventBridge.RemoveListener(HeroEvent.AddedBackside, OnBacksideHeroAdded);
			}
		}
	}
}
