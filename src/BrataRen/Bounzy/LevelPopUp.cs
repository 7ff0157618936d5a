/*
 * Level-up banner: Appear shows it, plays the level-up sound, clears the stored "hasleveledup"
 * flag and hides it again three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using BrataRen.Framework.Bridge;
using BrataRen.Framework.Core.EventSystem;
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.AudioService;

namespace BrataRen.Bounzy{
	public class LevelPopup: MonoBehaviour
	{
		public void Appear()
		{
			gameObject.SetActive(true);
			GameServices.GetAudioService().PlayEffect("levelup");
			GameServices.GetDB().SetBool("hasleveledup", false);
			LeanTween.delayedCall(3.0f, Disappear);
		}
		
		public void Disappear()
		{
			gameObject.SetActive(false);
		}
	}
}
