using UnityEngine;

namespace Bounce
{
    [System.Serializable]
    public class PlayerEffects
    {
        public GameObject deathParticleEffect;
        public TrailRenderer playerTrail;
        public Vector3 minSize;
        public Vector3 originalSize;
        public AnimationCurve spawningEasing;
        public float spawningLenght;
        public ParticleSystem spawningParticleSystem;
        [FMODUnity.EventRef]
        public string deathSoundEvent;
    }
}
