/*
 * Moves the object along the open path of patrolPoints at constant Speed; on reaching the last
 * point it snaps back to the first and invokes resetEvent. startTime is a fraction of the whole
 * path's duration. time holds the time elapsed within the current leg, and NextPoint subtracts
 * each finished leg.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Transformation;

namespace Bounce
{
	public class RouteFollowingTeleporter : MonoBehaviour
	{
		public Transform[] patrolPoints;
		public int currentPointIndex;
		private float lastPointReachedT;
		private float currentTimeToNextPoint;
		public float startTime;
		public float Speed;
		public UnityEvent resetEvent;
		private float time;
			
		// Use this for initialization
		void Start ()
		{
			float totalTime = 0;
			for (int i = 0; i < patrolPoints.Length-1; i++)
			{
				totalTime += (patrolPoints[i].position - patrolPoints[i+1].position).magnitude/Speed;
			}
			time = totalTime*startTime;

			// The first leg starts at currentPointIndex, and modulo wraps an index set too high.
			currentTimeToNextPoint = (patrolPoints[currentPointIndex%patrolPoints.Length].position - patrolPoints[(currentPointIndex+1)%patrolPoints.Length].position).magnitude/Speed;
		}

		void NextPoint()
		{
			currentPointIndex ++;
			time -= currentTimeToNextPoint;

			// Restarts when the next leg would need a point past the end. For example, with 4
			// points the index reaches 3 after leg 2→3 and wraps to 0.
			if (currentPointIndex + 1 >= patrolPoints.Length)
			{
				currentPointIndex = 0;
				if (resetEvent != null)
				{
					resetEvent.Invoke();
				}
			}
			currentTimeToNextPoint = (patrolPoints[currentPointIndex].position - patrolPoints[currentPointIndex+1].position).magnitude/Speed;
		}

		// Update is called once per frame
		void Update ()
		{
			time += WorldTime.DeltaTime;

			float t = time / currentTimeToNextPoint;
			// The loop can pass several legs in one frame, such as when startTime begins deep into
			// the path.
			while (t > 1)
			{
				NextPoint();
				t = time / currentTimeToNextPoint;
			}
			
			transform.position = Vector3.Lerp(patrolPoints[currentPointIndex].position,
				patrolPoints[(currentPointIndex+1)].position,
				t);
		}
	}
}
