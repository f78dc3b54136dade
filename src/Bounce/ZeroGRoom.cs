/*
 * When the player's position first lies inside the box collider, sets the player's jump gravity to
 * the assigned BasicGravity and disables itself, so the gravity stays after the player leaves.
 */
using UnityEngine;

namespace Bounce
{
	public class ZeroGRoom : MonoBehaviour
	{
		public BoxCollider2D thisCollider;

		private bool playerIsIn;

		public BasicGravity gravity;
		
		// Use this for initialization
		void Start ()
		{
			
		}
		
		// Update is called once per frame
		void Update ()
		{
			if (Level.PlayerTransform == null)
			{
				return;
			}
			if (playerIsIn)
			{

			}
			else
			{
				if (thisCollider.OverlapPoint(Level.PlayerTransform.position))
				{
					playerIsIn = true;
					Level.Player.jumpParameters.Gravity = gravity;
					this.enabled = false;
					return;
				}
			}
		}
	}
}
