/*
 * Each frame tests whether the player's position lies inside a box collider. On entering, it swaps
 * the player's jump gravity for the assigned one; on leaving, it restores OriginalGravity.
 * playerIsIn makes the swap happen only on transitions.
 */
using UnityEngine;

namespace Bounce
{
	public class GravityFlipper : MonoBehaviour
	{
		public BoxCollider2D thisCollider;

		private bool playerIsIn;

		public AdvancedGravity gravity;
		
		// Use this for initialization
		void Start ()
		{
			
		}
		
		// Update is called once per frame
		void Update ()
		{
			// Nothing is checked while no player exists.
			if (Level.PlayerTransform == null)
			{
				return;
			}
			if (playerIsIn)
			{
				if (!thisCollider.OverlapPoint(Level.PlayerTransform.position))
				{
					playerIsIn = false;
					Level.Player.jumpParameters.Gravity = Level.Player.jumpParameters.OriginalGravity;
				}
			}
			else
			{
				if (thisCollider.OverlapPoint(Level.PlayerTransform.position))
				{
					playerIsIn = true;
					Level.Player.jumpParameters.Gravity = gravity;
				}
			}
		}
	}
}
