/*
 * Ping-pongs the object in its parent's space between its starting local position and the target's
 * local position, both captured at Start, with curve easing. startTime is a fraction of
 * movementLength. With ResetOnDeath set, it subscribes to the level's death event to restart from
 * that offset.
 */
using UnityEngine;
using Transformation;

namespace Bounce
{
	public class LocalBetweenTwoPointLerper : MonoBehaviour
	{
		public Transform targetTransform;
		
		private Vector3 startPoint;
		private Vector3 targetPosition;
		private Transform thisTransform;

		public AnimationCurve movementCurve;
		public float movementLength;
		public float startTime;
		private float time;
		public bool ResetOnDeath;
		
		// Use this for initialization
		void Start ()
		{
			thisTransform = GetComponent<Transform>();
			targetPosition = targetTransform.localPosition;
			startPoint = thisTransform.localPosition;
			time = startTime*movementLength;
			
			if (ResetOnDeath)
			{
				FindObjectOfType<Level>().PlayerDeathEvent += Reset;
			}
		}

		void Reset()
		{
			// Rewinds the time to the start offset plus one frame's delta.
			time = WorldTime.DeltaTime + startTime*movementLength;
		}
		
		// Update is called once per frame
		void Update ()
		{
			time += WorldTime.DeltaTime;
			thisTransform.localPosition = Vector3.Lerp(startPoint,targetPosition,movementCurve.Evaluate((Mathf.PingPong(time,movementLength)) / movementLength));
		}
	}
}
