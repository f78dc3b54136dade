using UnityEngine;

namespace Transformation {
    public class TestParticleEffectDestroyer : MonoBehaviour {
        private float lifeTime;
        private void Awake() {
            // duration covers only emission. The extra 0.1 s below gives live particles time to
            // leave the screen.
            lifeTime = GetComponent<ParticleSystem>().main.duration;
        }
        // Update is called once per frame
        void Update() {
            lifeTime -= Time.deltaTime;
            if (lifeTime < -0.1) {
                Destroy(gameObject); //just to make sure all particles are out of screen before destroying
            }
        }
    }
}
