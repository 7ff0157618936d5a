using UnityEngine;

// The touch indicator a match instantiates from Main.inputControllerGO: hidden until the player
// aims, then IndicatorMoveSystem keeps it on the aimed point and IndicatorDisableSystem hides it.
public class InputController : MonoBehaviour
{
	public static InputController instance;

	private void Awake()
	{
		instance = this;
		gameObject.SetActive(false);
	}
}
