/*
 * Passes a bounce on to listeners set in the inspector through a UnityEvent; the bounce's vectors
 * are not forwarded.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Bounce
{
	public class GenericBounceEvent : BounceEffect
	{
		public UnityEvent playerBounced;

		public override void Activate(Vector2 hitNormal, Vector2 bounceVelocity, Vector2 hitplace)
		{
			if (playerBounced!= null)
			{
				playerBounced.Invoke();
			}
		}
	}
}
