/*
 * Exposes a ScreenShaker plus shake amount, intensity and strenght values to the inspector.
 */
using UnityEngine;

namespace Bounce {
    public class TestShaker : MonoBehaviour {
        public ScreenShaker _shaker;
        public int amount;
        public float intensity, strenght;
        void Update() {
            if (Input.GetKeyDown(KeyCode.Space)) {
            }
        }
    }
}
