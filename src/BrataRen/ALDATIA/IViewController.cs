/*
 * Contract for a view bound to an Entitas entity and pool that exposes its GameObject, a settable
 * position and scale, show and hide with an animation flag, and reset.
 */
using UnityEngine;
using Entitas;

namespace BrataRen.ALDATIA
{
	public interface IViewController
	{
		GameObject gameObject{ get;}

		Vector3 position{get;set;}
		Vector3 scale{get;set;}

		void Link(Entity entity, Pool pool);

		void Show(bool animated);
		void Hide(bool animated);
		
		void Reset();
	}
}
