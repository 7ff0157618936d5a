using UnityEngine;

namespace BrataRen.Bounzy
{
	// The two looks of a settings switch, shared by the switches that look alike.
	public class ToggleSprites : ScriptableObject
	{
		public Sprite onSprite;
		public Sprite offSprite;
	}
}
