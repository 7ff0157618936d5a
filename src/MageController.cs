using UnityEngine;

// The mage of the scene: its animator plays the triggers Main.SetMageAnimation names, and it stands
// under a MageInstanceParent or where the match's MagePosition puts it.
public class MageController : MonoBehaviour
{
	public Animator animator;

	private static MageController instance;

	private void Awake()
	{
		instance = this;
	}

	public static Animator GetMageAnimator()
	{
		return instance.animator;
	}

	public static void MoveMageTo(Transform target)
	{
		instance.transform.SetParent(target, false);
		instance.transform.localPosition = Vector3.zero;
	}

	// A duration of 0 puts the mage there at once.
	public static void MoveMageTo(Vector3 position, float duration)
	{
		LeanTween.cancel(instance.gameObject);
		if (duration <= 0f)
		{
			instance.transform.position = position;
		}
		else
		{
			LeanTween.move(instance.gameObject, position, duration);
		}
	}
}
