/*
 * Resolves hits on a side wall by reflecting the impact velocity about the hit normal and
 * replacing its horizontal part with bounceSpeed along the normal's x sign. It then plays a
 * pitched surface sound and spawns the surface particle toward the foreground. Start must run
 * first because it loads the particle prefab and sound, which replace any impactEvent set in the
 * inspector.
 */
using UnityEngine;

public class VerticalBounceWall : BouncableWall {
    
    public float bounceSpeed;
    public Bounce.SurfaceType type;
    GameObject hitParticleEffect;
    
    [FMODUnity.EventRef]
    public string impactEvent;
    
    void Start () {
        hitParticleEffect = Bounce.PrefabReferences.GetSurfaceEffect(type);
        impactEvent = Bounce.PrefabReferences.GetSurfaceSound(type);
    }
    
    public override BounceInformation GetBounce(Vector2 hitNormal, Vector2 impactVelocity, Vector2 hitplace)
    {
        Vector2 reflection = Vector2.Reflect(impactVelocity, hitNormal);
        // For example, normal (1,0), velocity (-3,2) and bounceSpeed 5 give (3,2) and then (5,2).
        // A normal with x = 0 zeroes the horizontal speed.
        reflection.x = bounceSpeed*hitNormal.x;
        FMOD.Studio.EventInstance soundEffect = FMODUnity.RuntimeManager.CreateInstance(impactEvent);
        soundEffect.setPitch(Bounce.DynamicSFX.GetBasicWallSoundPitch(hitplace));
        soundEffect.start();
        // Releasing right after start lets the sound play out and then frees the instance.
        soundEffect.release();
        BounceInformation info = new BounceInformation();
        info.LethalImpact = false;
        info.ReflectionVelocity = reflection;
        
        if (hitParticleEffect != null)
        {
            var particle = Instantiate(hitParticleEffect);
            particle.transform.position = (Vector3)hitplace + Transformation.Constants.foregroundParticleOffSet;
            particle.transform.up = hitNormal;
        }
            
        return info;
    }
}
