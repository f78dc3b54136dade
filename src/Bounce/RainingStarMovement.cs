/*
 * Moves a star vertically at a randomised speed with a Perlin-noise sideways drift and deactivates
 * it once it is below floorY. Initialize places the star and reactivates it, so the same object
 * can be reused.
 */
using UnityEngine;
using Transformation;

namespace Bounce
{
	public class RainingStarMovement : MonoBehaviour
	{
		public float speed;
		public float speedVariance;
		public float xNoiceStrength;
		public float xNoiceFrequency;
		private float originalX;
		
		private float floorY;
		
		private Vector3 targetPosition;

		private float originalSpeed;

		void Awake()
		{
			originalSpeed = speed;
		}
		
		public void Initialize(float floorY, Vector3 startPosition)
		{
			transform.position = startPosition;
			this.floorY = floorY;
			targetPosition = transform.position;
			// Each use starts from the prefab's speed, so a reused star does not drift.
			speed = originalSpeed + Random.Range(-speedVariance, speedVariance);
			originalX = targetPosition.x;
			gameObject.SetActive(true);
		}
		
		public void Update()
		{
			// Speed is added to y each frame, so it must be negative for the star to fall and
			// reach floorY.
			targetPosition.y = transform.position.y + speed*WorldTime.DeltaTime;
			// Noise is sampled by height, so the drift follows y. PerlinNoise returns roughly
			// 0..1, which keeps x near the range originalX to originalX + xNoiceStrength.
			targetPosition.x = originalX + Mathf.PerlinNoise(0, targetPosition.y * xNoiceFrequency)*xNoiceStrength;
			transform.position = targetPosition;

			if (targetPosition.y < floorY)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
