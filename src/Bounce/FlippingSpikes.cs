/*
 * Spikes that slide between an extended and a retracted position, toggled by FlipState. When
 * flipOnPlayerJump is set, Start subscribes FlipState to the level's jump event. currentState
 * tracks progress as a fraction from 0 (extended end) to 1 (fully offset by appearingOffSet), so a
 * flip during a move resumes from where the other motion stopped. The hitbox is enabled only once
 * an appear finishes and is disabled as soon as a retract starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Transformation;

namespace Bounce
{
	public class FlippingSpikes : MonoBehaviour
	{
		public bool flipOnPlayerJump;

		public bool isActive = true;

		private Transform thisTransform;

		public Vector3 appearingOffSet;

		private Vector3 startLocalPosition;

		public AnimationCurve appearingCurve;

		public float appearingLength;

		public float disappearingLength;

		public Collider2D hitBox;

		private float currentState;

		// Use this for initialization
		void Start ()
		{
			thisTransform = GetComponent<Transform>();
			startLocalPosition = thisTransform.localPosition;

			// Starting inactive places the spikes fully retracted with progress 1, so the first
			// flip plays a complete appear.
			if (!isActive)
			{
				currentState = 1;
				this.transform.localPosition = startLocalPosition + appearingOffSet;
			}

			hitBox.enabled = isActive;

			if (flipOnPlayerJump)
			{
				GameObject.FindObjectOfType<Level>().PlayerJumpEvent += FlipState;
			}
		}

		public void FlipState()
		{
			if (isActive)
			{
				isActive = false;
				// Stopping the running routine keeps two routines from writing the position at
				// once; currentState carries the progress over.
				StopAllCoroutines();
				StartCoroutine(RetractRoutine(appearingCurve, disappearingLength));
			}
			else
			{
				isActive = true;
				StopAllCoroutines();
				StartCoroutine(AppearRoutine(appearingCurve, appearingLength));
			}
		}
		
		IEnumerator AppearRoutine(AnimationCurve easing, float length)
		{
			// Counts down from the current progress. For example, length 0.5 and state 0.4 start t
			// at 0.2, so only that remaining share of the motion is played.
			float t = length * currentState;
			while (t >= 0)
			{
				t -= WorldTime.DeltaTime;
				thisTransform.localPosition = startLocalPosition + appearingOffSet*Mathf.Lerp(0,1,easing.Evaluate(t/length));
				currentState = t / length;
				yield return null;
			}
			// The loop exits with t just below 0, so the final pose is set exactly at curve(0).
			thisTransform.localPosition = startLocalPosition + appearingOffSet*Mathf.Lerp(0,1,easing.Evaluate(0));
			hitBox.enabled = true;
			currentState = 0;
		}

		IEnumerator RetractRoutine(AnimationCurve easing, float length)
		{
			// The hitbox is disabled as the move out starts, so the spikes cannot kill while
			// still moving.
			hitBox.enabled = false;
			float t = length*currentState;
			while (t <= length)
			{
				t += WorldTime.DeltaTime;
				thisTransform.localPosition = startLocalPosition + appearingOffSet*Mathf.Lerp(0,1,easing.Evaluate(t/length));
				currentState = t / length;
				yield return null;
			}
			// Lerp(0,1,1) is 1, so the spikes end exactly at the full offset.
			thisTransform.localPosition = startLocalPosition + appearingOffSet*Mathf.Lerp(0,1,1);
			currentState = 1;
		}
	}
}
