/*
 * Level-up banner. Appear shows it, plays the level-up sound, clears the stored "hasleveledup"
 * flag and hides the banner again after 3 seconds.
 */
using UnityEngine;
using BrataRen.ALDATIA;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Services.Database;

namespace BrataRen.ALDATIA
{
	public class LevelPopup : MonoBehaviour {

		public void Appear()
		{
			gameObject.SetActive (true);
			GameServices.GetAudioService ().PlayEffect ("levelup");
			GameServices.GetDB ().SetBool ("hasleveledup",false,true);
			LeanTween.delayedCall (3, Disappear);
		}

		public void Disappear()
		{
			gameObject.SetActive (false);
		}
	}

}
