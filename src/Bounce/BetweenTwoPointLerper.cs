/*
 * Moves the object back and forth between its starting position and the target's position, both
 * captured at Start, eased by a curve. startTime is a fraction of movementLength, so 0.5 begins
 * halfway along the first leg.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Transformation;

namespace Bounce
{

	public class BetweenTwoPointLerper : MonoBehaviour
	{
		public Transform targetTransform;
		
		private Vector3 startPoint;
		private Vector3 targetPosition;
		private Transform thisTransform;

		public AnimationCurve movementCurve;
		public float movementLength;
		public float startTime;
		private float time;
		
		void Start ()
		{
			thisTransform = GetComponent<Transform>();
			targetPosition = targetTransform.position;
			startPoint = thisTransform.position;
			time = startTime*movementLength;
		}

		void Update ()
		{
			time += WorldTime.DeltaTime;
			// PingPong folds the running time into 0..movementLength and back, so the curve input
			// climbs from 0 to 1 and then falls back to 0.
			thisTransform.position = Vector3.Lerp(startPoint,targetPosition,movementCurve.Evaluate((Mathf.PingPong(time,movementLength)) / movementLength));
		}
	}
}
