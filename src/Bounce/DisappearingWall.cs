/*
 * A bounce effect that deactivates its GameObject when triggered; GetBack shows it again.
 */
using UnityEngine;

namespace Bounce
{
	public class DisappearingWall : BounceEffect 
	{
		public override void Activate(Vector2 hitNormal, Vector2 bounceVelocity, Vector2 hitplace)
		{
			this.gameObject.SetActive(false);
		}
		
		public void GetBack()
		{
			this.gameObject.SetActive(true);
		}
	}
}
