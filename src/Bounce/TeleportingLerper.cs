/*
 * Repeatedly moves the object from its start to the target's position captured at Start over
 * movementLength, then jumps back to the start. Here startTime is raw time, not a fraction of
 * movementLength.
 */
using UnityEngine;
using Transformation;

namespace Bounce
{
	public class TeleportingLerper : MonoBehaviour
	{
		public Transform targetTransform;
		
		private Vector3 startPoint;
		private Vector3 targetPosition;
		private Transform thisTransform;

		public AnimationCurve movementCurve;
		public float movementLength;
		public float startTime;
		private float time;
		
		// Use this for initialization
		void Start ()
		{
			thisTransform = GetComponent<Transform>();
			targetPosition = targetTransform.position;
			startPoint = thisTransform.position;
			time = startTime;
		}
		
		// Update is called once per frame
		void Update ()
		{
			time += WorldTime.DeltaTime;
			// % wraps the time. For example, length 2 and time 5 evaluate the curve at 0.5.
			thisTransform.position = Vector3.Lerp(startPoint,targetPosition,
				movementCurve.Evaluate((time % movementLength) / movementLength));
		}
	}
}
