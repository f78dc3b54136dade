/*
 * Acts as the level's goal wall. A hit reports the goal to the Level, returns a zero, non-lethal
 * bounce and starts a timed finish sequence. That sequence scales the graphics; after
 * heartEffectDelay it scales the heart and plays its particles; after heartShakeDelay it stops the
 * build-up sound, plays the explosion sound and shakes the camera. The build-up sound instance is
 * created in Start and released in OnDestroy.
 */
using UnityEngine;

namespace Bounce
{
	public class HugeGoal : BouncableWall
	{
		public Level currentLevel;
		public ParticleSystem system;
		public Transform heartTransform;
		public ParticleSystem heartParticle;
		public EasingStats heartGoalReachedFade;
		public float heartShakeDelay;
		public ScreenShakeInfo heartExplosionInfo;

		public CircleCollider2D goalCollider;
	    public Transform graphics;
	    public EasingStats goalReachedFade;
	    public ScreenShakeInfo impactScreenShake;
		public float heartEffectDelay;
		[FMODUnity.EventRef]
		public string impactSound;
		[FMODUnity.EventRef]
		public string heartExplosionSound;
		[FMODUnity.EventRef]
		public string buildUpSoundEffect;

		private FMOD.Studio.EventInstance buildUpSound;

		// Use this for initialization
		void Start ()
		{
			// Falls back to the first Level in the scene when none is assigned.
			if (currentLevel == null)
			{
				currentLevel = GameObject.FindObjectOfType<Level>();
			}

			DynamicSFX.UpdateSettings(transform.position, currentLevel.transform.position);
			buildUpSound = FMODUnity.RuntimeManager.CreateInstance(buildUpSoundEffect);
		}

		public override BounceInformation GetBounce(Vector2 hitNormal, Vector2 impactVelocity, Vector2 hitplace)
		{
			BounceInformation info = new BounceInformation();

			info.LethalImpact = false;
			info.ReflectionVelocity = Vector2.zero;

			currentLevel.PlayerReachedGoal();
			// Disabling the collider prevents later hits from repeating the goal report and the
			// sequence.
			goalCollider.enabled = false;
			ActorStatics.PlayOneShotSound(impactSound);
			buildUpSound.start();

			// The camera is optional, so shakes are skipped when none is set.
			if (Level.CurrentLevel.levelCamera != null)
			{
				Level.CurrentLevel.levelCamera.ShakeScreen(impactScreenShake);
			}

			StartCoroutine(ActorStatics.ChangeScale(graphics,goalReachedFade.lenght,goalReachedFade.startValue,goalReachedFade.endValue,goalReachedFade.easing));
			// Both delays are measured from the hit and run independently, so their order depends
			// only on the two delay values.
			StartCoroutine(ActorStatics.DoAfterDelay(heartEffectDelay,HeartEffect));
			StartCoroutine(ActorStatics.DoAfterDelay(heartShakeDelay,ShakeScreen));

			if (system != null)
			{
				system.Play();
			}

			return info;
		}

		void ShakeScreen()
		{
			buildUpSound.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
			ActorStatics.PlayOneShotSound(heartExplosionSound);
			if (Level.CurrentLevel.levelCamera != null)
			{
				Level.CurrentLevel.levelCamera.ShakeScreen(heartExplosionInfo);
			}
		}

		void HeartEffect()
		{
			StartCoroutine(ActorStatics.ChangeScale(heartTransform,heartGoalReachedFade.lenght,heartGoalReachedFade.startValue,heartGoalReachedFade.endValue,heartGoalReachedFade.easing));
			heartParticle.Play();
		}

		void OnDestroy()
		{
			if (buildUpSound != null)
			{
				buildUpSound.release();
			}
		}
	}
}
