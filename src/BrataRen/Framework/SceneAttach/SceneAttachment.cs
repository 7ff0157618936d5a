using System.Collections;
using UnityEngine;

namespace BrataRen.Framework.SceneAttach
{
	// Runs coroutines for code that is no MonoBehaviour, on one object made on first use.
	public class SceneAttachment : MonoBehaviour
	{
		private static SceneAttachment _instance;

		public static Coroutine AttachCoroutine(IEnumerator routine)
		{
			if (_instance == null)
			{
				_instance = new GameObject("SceneAttachment").AddComponent<SceneAttachment>();
			}
			return _instance.StartCoroutine(routine);
		}
	}
}
