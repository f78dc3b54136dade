/*
 * Moves this object from its starting local position to the target's local position, paced by
 * movementCurve, then jumps back to the start and repeats. It runs on WorldTime.DeltaTime, so it
 * follows that clock's scale.
 */
using UnityEngine;
using Transformation;

namespace Bounce {
    public class LocalSpaceTeleportingLerper : MonoBehaviour {
        public Transform targetTransform;
        private Vector3 startPoint, targetPosition;
        Transform thisTransform;
        public AnimationCurve movementCurve;
        public float speed;
        public float startPointInCurve;
        private float movementTime;
        private float time;
        private int cycleAmount;

        void Start() {
            thisTransform = GetComponent<Transform>();
            targetPosition = targetTransform.localPosition;
            startPoint = thisTransform.localPosition;
            // The trip takes distance divided by speed: 8 units at speed 2 last 4 seconds.
            movementTime = (startPoint - targetPosition).magnitude / speed;
            // startPointInCurve is a fraction of the trip. With 0.5 on a 4-second trip, the motion
            // starts 2 seconds in.
            time = movementTime * startPointInCurve;
        }
        void Update() {
            time += WorldTime.DeltaTime;
            if(time > movementTime) {
                // Subtracting instead of zeroing keeps the overshoot, so the cycle length does not
                // drift.
                time -= movementTime;
            }
            thisTransform.localPosition = Vector3.Lerp(startPoint, targetPosition, movementCurve.Evaluate(time / movementTime));
        }
    }
}
