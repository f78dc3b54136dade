/*
 * Base for reactions that a wall triggers with the bounce's normal, velocity and hit point.
 */
using UnityEngine;

namespace Bounce
{
	public abstract class BounceEffect : MonoBehaviour
	{
		public abstract void Activate(Vector2 hitNormal, Vector2 bounceVelocity, Vector2 hitplace);
	}
}
