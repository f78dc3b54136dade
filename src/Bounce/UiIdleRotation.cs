/*
 * Spins a UI element about its z axis in degrees per second. It runs only while its renderer is
 * visible to some camera, because becoming visible or invisible toggles the component on and off.
 */
using UnityEngine;

namespace Bounce {
    public class UiIdleRotation : MonoBehaviour {
        private RectTransform _thisTransform;
        [SerializeField]
        private float rotationSpeed;
        [SerializeField]
        private float rotationSpeedRandomness;
        private void OnBecameVisible() {
            enabled = true;
        }

        private void OnBecameInvisible() {
            enabled = false;
        }

        private void Start() {
            _thisTransform = GetComponent<RectTransform>();
            // The speed is randomized once. Speed 90 with randomness 10 gives a fixed value
            // between 80 and 100.
            rotationSpeed += Random.Range(-rotationSpeedRandomness, rotationSpeedRandomness);
        }

        private void Update() {
            _thisTransform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
        }
    }
}
