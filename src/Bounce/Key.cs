/*
 * A bounce effect that acts as a one-shot switch. The first activation invokes KeyActivatedEvent,
 * plays particles and a sound, and rotates the graphics to activatedRotation; later activations do
 * nothing. Start subscribes Reset to the level's death event, which clears the flag, stops the
 * particle and rotates back to the recorded starting rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Transformation;

namespace Bounce
{
	public class Key : BounceEffect
	{
		public UnityEvent KeyActivatedEvent;
		private bool hasBeenActivated;
		public ParticleSystem activatedParticle;
		public ParticleSystem activationExplosion;
		public Transform graphicParent;
		public Vector3 activatedRotation;
		private Vector3 originalRotation;
		public float rotationLenght;
		public AnimationCurve animationEasing;
		[FMODUnity.EventRef]
		public string impactEvent;

		void Start()
		{
			Level.CurrentLevel.PlayerDeathEvent += Reset;
			originalRotation = graphicParent.localRotation.eulerAngles;
		}

		void Reset()
		{
			hasBeenActivated = false;
			activatedParticle.Stop();
			StopAllCoroutines();
			StartCoroutine(RotateKey(originalRotation));
		}

		public override void Activate(Vector2 hitNormal, Vector2 bounceVelocity, Vector2 hitplace)
		{
			if (!hasBeenActivated)
			{
				hasBeenActivated = true;
				if (KeyActivatedEvent!= null)
				{
					KeyActivatedEvent.Invoke();
				}
				activatedParticle.Play();
				activationExplosion.Play();
				// Cancels a reset rotation still in progress so the two rotations don't fight.
				StopAllCoroutines();
				StartCoroutine(RotateKey(activatedRotation));
				ActorStatics.PlayOneShotSound(impactEvent);
			}
		}

		IEnumerator RotateKey(Vector3 targetRotation)
		{
			float t = 0;
			Vector3 startRotation = graphicParent.localRotation.eulerAngles;
			// The duration scales with the remaining angle. For example, with a 90-degree span and
			// rotationLenght 1, a reset started 45 degrees from the original takes 0.5.
			float lenght = Mathf.Abs((targetRotation - startRotation).magnitude / (originalRotation - activatedRotation).magnitude) *rotationLenght;
			while (t <= lenght)
			{
				t += WorldTime.DeltaTime;
				graphicParent.localRotation = Quaternion.Euler(Vector3.Lerp(startRotation,targetRotation,animationEasing.Evaluate(t/lenght)));

				yield return null;
			}

			// Snaps to the exact target, since the last lerp step may stop short.
			graphicParent.localRotation = Quaternion.Euler(targetRotation);
		}
	}
}
