/*
 * Animates a gate image on the map. Enabling the object or resetting it plays the wall and gate
 * particles and shows the image fully opaque. AnimateHideGate stops and clears the particles, then
 * fades the image out over ANIMATE_TIME.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

public class MapGateAnimator : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem[] wallParticles;
	[SerializeField]
	private ParticleSystem gateParticle;
	[SerializeField]
	private RectTransform itemsParent;
	[SerializeField]
	private Image gateImage;

	private const float ANIMATE_TIME = 0.5f;

	void OnEnable()
	{
		ResetGateState();
	}

	public void MoveGateTop()
	{
		RectTransform rt = GetComponent<RectTransform>();
		// The gate is placed at the parent's height; with an items parent 800 high, y becomes 800.
		rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, itemsParent.rect.height);
		// Sibling index 1 places the gate second among its siblings.
		rt.SetSiblingIndex(1);
		ResetGateState();
	}

	public void AnimateHideGate()
	{
		ClearParticles();
		gateImage.CrossFadeAlpha(0f, ANIMATE_TIME, true);
		// The gate particle is stopped again once the 0.5-second fade ends.
		LeanTween.delayedCall(ANIMATE_TIME, ()=> {
			gateParticle.Stop();
		});
	}

	public void ClearParticles()
	{
		for (int i = 0; i < wallParticles.Length; i++) {
			wallParticles[i].Stop();
			wallParticles[i].Clear();
		}

		gateParticle.Stop();
	}

	public void ResetGateState()
	{
		for (int i = 0; i < wallParticles.Length; i++) {
			wallParticles[i].Play();
		}

		gateImage.color = Color.white;
		// Undoes a CrossFadeAlpha fade at once, which the color does not reset, then toggling
		// enabled off and on refreshes the Image.
		gateImage.CrossFadeAlpha(1f, 0f, true);
		gateImage.enabled = false;
		gateImage.enabled = true;
		gateParticle.Play();
	}
}
