using UnityEngine;
using UnityEngine.Events;
using Transformation;

namespace Bounce
{
	/// <summary>
	/// Moves from the start to the target in world space, then jumps back and invokes ResetEvent,
	/// repeating.
	/// </summary>
	public class ResettingTeleportingLerper : MonoBehaviour
	{
		public Transform targetTransform;
		
		private Vector3 startPoint;
		private Vector3 targetPosition;
		private Transform thisTransform;

		public AnimationCurve movementCurve;
		public float speed;
		public float startPointInCurve; // A value between 0 and 1 which indicates how far into the movement the block should start.
		private float movementTime; // How long the movement should take. Based on distance of points and speed.
		private float time;
		private int cycleAmount;
		
		public UnityEvent ResetEvent; // Event which is invoked when the block reaches the target position.
		
		// Use this for initialization
		void Start ()
		{
			// Initialize stuff.
			thisTransform = GetComponent<Transform>();
			targetPosition = targetTransform.position;
			startPoint = thisTransform.position;
			// A zero speed or zero distance gives a movementTime that breaks the division in
			// Update.
			movementTime = (thisTransform.position - targetPosition).magnitude / speed;
			time = movementTime*startPointInCurve;
		}
		
		// Update is called once per frame
		void Update ()
		{
			time += WorldTime.DeltaTime;

			// Check if time exceeds movementTime. If so, reset time counter and invoke the event.
			if (time > movementTime)
			{
				// Subtracting keeps the overshoot, so the next cycle starts slightly in; one reset
				// per frame at most.
				time -= movementTime;
				if (ResetEvent != null)
				{
					ResetEvent.Invoke();
				}
			}
			
			thisTransform.position = Vector3.Lerp(startPoint,targetPosition,movementCurve.Evaluate((time) / movementTime));
		}
	}
}
