/*
 * Produces a screen-shake offset for a camera owner. Shake loads settings from a ScreenShakeInfo.
 * The owner then calls Update each frame, which moves the offset toward a random target and
 * returns it. Each time the offset comes within a fifth of the current intensity of its target,
 * one shake is spent and a new target is picked, with intensity and speed eased by the share of
 * shakes used. The last shake returns to zero, and Update then yields Vector2.zero until the next
 * Shake.
 */
using UnityEngine;
using Transformation;

namespace Bounce {
    [System.Serializable]
    public class ScreenShakeInfo {
        public int amount;
        public float intensity;
        public float speed;
        public AnimationCurve speedEasing;
        public AnimationCurve intensityEasing;
    }

    public class ScreenShaker {
        private int shakeAmount;
        private int totalShakeAmount;
        private float shakeIntensity;
        private float currentShakeIntensity;
        private float shakeSpeed;
        private float currentShakeSpeed;

        private Vector2 _currentPosition;
        private Vector2 _newPosition;

        public bool isEnabled;

        private AnimationCurve intensityEasing;
        private AnimationCurve speedEasing;

        public void Shake(ScreenShakeInfo info) {
            shakeAmount = info.amount;
            totalShakeAmount = shakeAmount;
            shakeIntensity = info.intensity;
            shakeSpeed = info.speed;
            isEnabled = true;
            intensityEasing = info.intensityEasing;
            currentShakeIntensity = Mathf.Lerp(0f, shakeIntensity, intensityEasing.Evaluate(0f));
            speedEasing = info.speedEasing;
            // The opening speed blends up from 0.2, while later targets blend up from 1.
            currentShakeSpeed = Mathf.Lerp(0.2f, shakeSpeed, speedEasing.Evaluate(0f));
        }

        public Vector2 Update() {
            if (!isEnabled) {
                return Vector2.zero;
            }
            _currentPosition = Vector2.MoveTowards (_currentPosition, _newPosition, WorldTime.DeltaTime * currentShakeSpeed);
            // When a shake starts from rest, offset and target are both zero, so the first call
            // already spends one shake and picks a random target.
            if (Vector2.Distance(_currentPosition, _newPosition) <= currentShakeIntensity / 5f) {
                shakeAmount--;
                if (shakeAmount <= 0) {
                    isEnabled = false;
                    _currentPosition = Vector2.zero;
                } else if (shakeAmount <= 1) {
                    _newPosition = Vector2.zero;
                } else {
                    // Example: with amount 5 and shakeAmount now 3, both curves are sampled at 1 -
                    // 3/5 = 0.4.
                    currentShakeIntensity = Mathf.Lerp (0f, shakeIntensity, intensityEasing.Evaluate(1f - shakeAmount / (float)totalShakeAmount));
                    currentShakeSpeed = Mathf.Lerp (1f, shakeSpeed, speedEasing.Evaluate(1f - shakeAmount / (float)totalShakeAmount));
                    _newPosition = new Vector2(Random.Range(-currentShakeIntensity, currentShakeIntensity), Random.Range(-currentShakeIntensity, currentShakeIntensity));
                }
            }
            return _currentPosition;
        }
    }
}
