/*
 * Spawns projectiles aimed along the object's up axis, either on a fixed timer or only on the
 * level's jump event. When FireOnPlayerJump is set, Awake disables the component, which stops the
 * timer in Update. StartCoolDown backdates the last shot, so the first timed shot comes that much
 * earlier.
 */
using UnityEngine;
using Transformation;

namespace Bounce
{
	public class KillerBallShooter : MonoBehaviour
	{
		public bool FireOnPlayerJump;
		public float FireRate;
		public float StartCoolDown;
		private float LastShotTime;
		public Vector3 projectileSpawnOffSet;
		public GameObject projectile;
		private float spawnTimeStep;
		public float projectileSpeed;
		public float projectileLifeTime;

		private void Awake()
		{
			if (FireOnPlayerJump)
			{
				this.enabled = false;
				GameObject.FindObjectOfType<Level>().PlayerJumpEvent += Fire;
			}
			LastShotTime = WorldTime.TimeSinceStart;
			LastShotTime -= StartCoolDown;
		}

		private void Fire()
		{
			var projectileInstance = Instantiate(projectile);
			projectileInstance.transform.position = transform.position + projectileSpawnOffSet;
			SimpleLinearProjectile linearProjectile = projectileInstance.GetComponent<SimpleLinearProjectile>();
			linearProjectile.speed = projectileSpeed;
			linearProjectile.Launch(spawnTimeStep,transform.up,projectileLifeTime);
		}

		private void Update ()
		{
			if (LastShotTime + FireRate <= WorldTime.TimeSinceStart)
			{
				// The overshoot past the due time is passed to Launch so the projectile starts
				// where an on-time shot would be. For example, FireRate 2, last shot at 10 and now
				// 12.1 give a step of 0.1.
				spawnTimeStep = WorldTime.TimeSinceStart - (LastShotTime + FireRate);
				// Advancing by FireRate rather than setting the value to now keeps the cadence
				// from drifting.
				LastShotTime += FireRate;
				Fire();
			}
		}
	}
}
