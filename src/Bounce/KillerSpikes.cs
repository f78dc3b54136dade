/*
 * A wall whose every hit is lethal and returns zero velocity, whatever the normal, speed or point.
 */
using UnityEngine;

namespace Bounce
{
	public class KillerSpikes : BouncableWall 
	{
		public override BounceInformation GetBounce(Vector2 hitNormal, Vector2 impactVelocity,Vector2 hitplace)
		{
			BounceInformation information = new BounceInformation();

			information.LethalImpact = true;
			information.ReflectionVelocity = Vector2.zero;

			return information;
		}
	}
}
