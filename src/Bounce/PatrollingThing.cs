/*
 * Moves the object along patrolPoints at constant Speed, looping from the last point back to the
 * first. Each leg lasts its length divided by Speed. lastPointReachedT marks when the current leg
 * began, so the position is a lerp by the elapsed fraction of the leg.
 */
using UnityEngine;
using Transformation;

namespace Bounce
{
	public class PatrollingThing : MonoBehaviour
	{
		public Transform[] patrolPoints;
		public int currentPointIndex;
		private float lastPointReachedT;
		private float currentTimeToNextPoint;
		public float Speed;
		
		// Use this for initialization
		void Start ()
		{

			lastPointReachedT = WorldTime.TimeSinceStart;
			currentTimeToNextPoint = (patrolPoints[currentPointIndex%patrolPoints.Length].position - patrolPoints[(currentPointIndex+1)%patrolPoints.Length].position).magnitude/Speed;
		}
		
		// Update is called once per frame
		void Update ()
		{
			float time = WorldTime.TimeSinceStart - lastPointReachedT;
			float t = time / currentTimeToNextPoint;
			
			// Only one leg advances per frame. If a frame spans more than one leg, t stays above 1
			// and Lerp clamps the object to the leg's end until later frames catch up.
			if (t > 1)
			{
				// Adding the leg time instead of using now carries the overshoot into the next
				// leg.
				lastPointReachedT += currentTimeToNextPoint;
				currentPointIndex++;
				currentTimeToNextPoint = (patrolPoints[currentPointIndex%patrolPoints.Length].position - patrolPoints[(currentPointIndex+1)%patrolPoints.Length].position).magnitude/Speed;
				time = WorldTime.TimeSinceStart - lastPointReachedT;
				t = time / currentTimeToNextPoint;
			}
			
			transform.position = Vector3.Lerp(patrolPoints[currentPointIndex%patrolPoints.Length].position,
				patrolPoints[(currentPointIndex+1)%patrolPoints.Length].position,
				t);
		}
	}
}
