/*
 * A goal that acts as a bouncable wall. Start finds the Level if none is assigned, then creates
 * the FMOD impact instance and passes the goal position and a reference position to DynamicSFX. On
 * the first bounce, GetBounce tells the level the goal was reached and disables the goal's
 * collider. It also shakes the level camera, scales the graphics with goalReachedFade, starts the
 * sound and plays particles. The returned bounce is non-lethal with zero reflection; OnDestroy
 * releases the sound instance.
 */
using UnityEngine;
using FMOD.Studio;
using FMODUnity;

namespace Bounce
{
    /// <summary>
    /// Duration, easing curve and start and end values fed to ActorStatics.ChangeScale.
    /// </summary>
    [System.Serializable]
    public class EasingStats
    {
        public float lenght;
        public AnimationCurve easing;
        public Vector3 startValue;
        public Vector3 endValue;
    }


    public class Goal : BouncableWall
    {
        public Level currentLevel;
        public ParticleSystem system;
        public CircleCollider2D goalCollider;
        public Transform graphics;
        public EasingStats goalReachedFade;
        [EventRef]
        public string impactEvent;
        EventInstance impactSound; 
        public ScreenShakeInfo shakeInfo;

        public Transform substituteStartPlaceForSound;

        void Start()
        {
            if(currentLevel == null)
            {
                currentLevel = FindObjectOfType<Level>();
            }

            // Without an impact event, Start returns early, so DynamicSFX is not updated either.
            if (string.IsNullOrEmpty(impactEvent))
            {
                return;
            }
            impactSound = RuntimeManager.CreateInstance(impactEvent);

            if(substituteStartPlaceForSound != null)
            {
                // The substitute transform, when set, replaces the level's position as the second
                // point given to DynamicSFX.
                DynamicSFX.UpdateSettings(transform.position, substituteStartPlaceForSound.position);
            }
            else
            {
                DynamicSFX.UpdateSettings(transform.position, currentLevel.transform.position);
            }
        }

        public override BounceInformation GetBounce(Vector2 hitNormal, Vector2 impactVelocity, Vector2 hitplace)
        {
            BounceInformation saveInfo;
            // Zero reflection velocity and a non-lethal result stop the player at the goal instead
            // of bouncing it.
            saveInfo.LethalImpact = false;
            saveInfo.ReflectionVelocity = Vector2.zero;

            #region Inform Level about Goal Reached
            // Level.PlayerReachedGoal records the room as cleared before raising its event.
            currentLevel.PlayerReachedGoal();
            #endregion
            // Disabling the collider keeps later collision sweeps from hitting the goal again, so
            // this runs once.
            goalCollider.enabled = false;

            if(currentLevel.levelCamera != null)
            {
                currentLevel.levelCamera.ShakeScreen(shakeInfo);
            }

            StartCoroutine(ActorStatics.ChangeScale(graphics, goalReachedFade.lenght, goalReachedFade.startValue, goalReachedFade.endValue, goalReachedFade.easing));
            if (impactSound != null)
                impactSound.start();

            #region Particle Effect
            if (system != null)
            {
                system.Play();
            }
            #endregion
            return saveInfo;
        }

        private void OnDestroy()
        {
            if (impactSound != null)
            {
                impactSound.release();
            }
        }
    }
}
