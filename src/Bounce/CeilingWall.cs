/*
 * Bounces an impact off a ceiling by reflecting the velocity about a downward normal and scaling
 * each axis by scaler. It then spawns the surface particle toward the foreground.
 */
using UnityEngine;
using Transformation;

namespace Bounce
{
	public class CeilingWall : BouncableWall 
	{
		public Vector2 scaler;
		public SurfaceType type;
		private GameObject hitParticleEffect;
		
		void Start () {
			hitParticleEffect = PrefabReferences.GetSurfaceEffect(type);
		}
		
		public override BounceInformation GetBounce(Vector2 hitNormal, Vector2 impactVelocity,Vector2 hitplace) 
		{
			BounceInformation information;
			// The passed normal is not used for the reflection. For example, velocity (2,5)
			// reflects to (2,-5), and scaler (1,0.5) turns that into (2,-2.5).
			Vector2 reflection = Vector2.Reflect(impactVelocity,-Vector2.up);
			reflection.Scale(scaler);
			information.LethalImpact = false;
			information.ReflectionVelocity = reflection;
			
			if (hitParticleEffect != null)
			{
				var particle = Instantiate(hitParticleEffect);
				particle.transform.position = (Vector3)hitplace + Constants.foregroundParticleOffSet;
				particle.transform.up = hitNormal;
			}
			
			return (information);
		}
	}
}
