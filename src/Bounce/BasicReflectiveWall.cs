/*
 * Resolves a hit on an ordinary wall by first playing a pitched impact sound, then taking one of
 * two branches. A hit whose normal has a horizontal part pushes sideways; otherwise the bounce has
 * a fixed strength, reflected about a configured normal. Both branches activate each attached
 * BounceEffect with the resulting velocity and spawn the surface's particle prefab, offset toward
 * the background. Start must run before GetBounce because it loads the particle prefab and the
 * sound event and caches the transform.
 */
using UnityEngine;
using Transformation;

namespace Bounce
{
	public class BasicReflectiveWall : BouncableWall 
	{
		public float minBounceStrenght;
		public float bounceMultiplier;
		public Vector2 addedBaselineForce;
		public BounceEffect[] bounceEffects;
		public float sideBouncePower;

		public Vector2 defaultReflectionNormal = Vector2.up;

		public SurfaceType type;
		private GameObject hitParticleEffect;
		
		private Transform thisTransform;
		
		[FMODUnity.EventRef]
		public string impactEvent;
		
		void Start () {
			hitParticleEffect = PrefabReferences.GetSurfaceEffect(type);
			// The sound chosen by surface type replaces any event set in the inspector.
			impactEvent = PrefabReferences.GetSurfaceSound(type);
			thisTransform = GetComponent<Transform>();
		}

		private Vector2 reflection;
		
		public override BounceInformation GetBounce(Vector2 hitNormal, Vector2 impactVelocity,Vector2 hitplace) 
		{
			BounceInformation reflectionInformation = new BounceInformation();

			reflectionInformation.LethalImpact = false;
			FMOD.Studio.EventInstance soundEffect = FMODUnity.RuntimeManager.CreateInstance(impactEvent);
			soundEffect.setPitch(DynamicSFX.GetBasicWallSoundPitch(hitplace));
			soundEffect.start();
			// Releasing right after start lets the sound play out and then frees the instance.
			soundEffect.release();
			
			// A normal with |x| above 0.1 counts as a side hit. The normal is then snapped to pure
			// left or right, depending on which side of the wall's centre the hit point lies, so
			// slanted corner normals don't skew the push.
			if (Mathf.Abs(hitNormal.x) > 0.1f)
			{
				if (hitplace.x < thisTransform.position.x)
				{
					hitNormal = Vector2.left;
				}
				else
				{
					hitNormal = -Vector2.left;
				}
				Vector2 sideReflection = Vector2.Reflect(impactVelocity,hitNormal);
				// Only the vertical part of the reflection is kept, and x becomes a fixed push.
				// For example, sideBouncePower 8 on a hit from the left gives x = -8 whatever the
				// impact speed.
				sideReflection.x = sideBouncePower * hitNormal.x;
				
				foreach (var item in bounceEffects)
				{
					item.Activate(hitNormal,sideReflection,hitplace);
				}
				
				if (hitParticleEffect != null)
				{
					var particle = Instantiate(hitParticleEffect);
					particle.transform.position = (Vector3)hitplace + Constants.backgroundParticleOffSet;
					particle.transform.up = hitNormal;
				}
				
				reflectionInformation.ReflectionVelocity = sideReflection;
				return (reflectionInformation);
			}
			
			// The impact's speed is ignored and only its direction is kept. For example, velocity
			// (3,-4) with strength 10 becomes (6,-8), which reflects about up to (6,8);
			// addedBaselineForce is then added.
			reflection = impactVelocity.normalized * minBounceStrenght;
			Vector2 finalReflection = Vector2.Reflect(reflection,defaultReflectionNormal) + addedBaselineForce;
			
			foreach (var item in bounceEffects)
			{
				// Effects receive a fixed up normal here, not the normal that was passed in.
				item.Activate(Vector2.up,finalReflection,hitplace);
			}

			if (hitParticleEffect != null)
			{
				var particle = Instantiate(hitParticleEffect);
				particle.transform.position = (Vector3)hitplace + Constants.backgroundParticleOffSet;
				particle.transform.up = defaultReflectionNormal;
			}
			
			reflectionInformation.ReflectionVelocity = finalReflection;
			return (reflectionInformation);
		}
	}
}
