/*
 * Moves the object in a straight line by speed times direction and destroys it once lifeTime has
 * passed since launch. speed must be set before Launch, because the initial step uses it.
 */
using UnityEngine;
using Transformation;

namespace Bounce
{
	public class SimpleLinearProjectile : MonoBehaviour
	{
		public float speed;
		private Vector2 direction;
		private Transform thisTransform;
		public float lifeTime;
		private float startTime;

		// Use this for initialization
		void Awake ()
		{
			thisTransform = GetComponent<Transform>();
		}
		
		public void Launch(float initialTimeStep, Vector2 direction, float lifeTime = 6)
		{
			this.lifeTime = lifeTime;
			this.direction = direction;
			// initialTimeStep backdates the start and moves the object forward by that much
			// travel, so a late spawn is placed where it would have been and expires on schedule.
			startTime = WorldTime.TimeSinceStart - initialTimeStep;
			thisTransform.position = thisTransform.position + (speed * (Vector3)direction * initialTimeStep);
		}
		
		// Update is called once per frame
		void Update ()
		{
			thisTransform.position = thisTransform.position + (speed * (Vector3)direction * WorldTime.DeltaTime);
			if (startTime + lifeTime <= WorldTime.TimeSinceStart)
			{
				Destroy(gameObject);
			}
		}
	}
}
