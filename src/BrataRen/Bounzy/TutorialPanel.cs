using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

namespace BrataRen.Bounzy
{
	// The tutorial's text over the menus, with a button to go on.
	public class TutorialPanel : MonoBehaviour
	{
		public TextMeshProUGUI text;
		public Button continueButton;

		public void Show(string term, Action onContinue)
		{
			text.text = ScriptLocalization.Get(term);
			continueButton.onClick.RemoveAllListeners();
			continueButton.onClick.AddListener(() => onContinue());
		}
	}
}
