/*
 * Circles the object around a pivot at the distance measured at Start, advancing the angle in
 * radians by Speed per unit of world time. StartPosition is the first angle, so 0 places the
 * object on the pivot's right. Z stays unchanged.
 */
using UnityEngine;
using Transformation;

namespace Bounce
{
	public class OrbitAroundPoint : MonoBehaviour
	{
		public Transform pointToRotateAround;
		private float Radius;
		public float Speed;
		public float StartPosition;
		private float time;
		
		// Use this for initialization
		void Start ()
		{
			Radius = (transform.position-pointToRotateAround.position).magnitude;
			time = StartPosition;
		}
		
		// Update is called once per frame
		void Update ()
		{
			time += WorldTime.DeltaTime*Speed;

			Vector3 newPos = transform.position;
			
			newPos.x = pointToRotateAround.transform.position.x + Radius*Mathf.Cos(time);
			newPos.y = pointToRotateAround.position.y + Radius*Mathf.Sin(time);
			
			transform.position = newPos;
		}
	}
}
