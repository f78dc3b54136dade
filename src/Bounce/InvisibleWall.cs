/*
 * Keeps a wall sprite fully transparent until the level's player-jump event fires. Each jump then
 * blends its color toward alpha 0.8 by EasingCurve over FlashLenght seconds, and the sprite snaps
 * back to transparent at the end. Start must run before any jump so the sprite and its transparent
 * base color exist. While a fade runs, isAppearing makes further jumps do nothing.
 */
using System.Collections;
using UnityEngine;

namespace Bounce {
    public class InvisibleWall : MonoBehaviour {
        public float FlashLenght;
        public AnimationCurve EasingCurve;
        private SpriteRenderer affectedSprite;
        private Color startColor;
        private bool isAppearing;
        private float maxAplha = 0.8f;

        void Awake() {

        }
        void Start() {
            affectedSprite = GetComponent<SpriteRenderer>();
            FindObjectOfType<Level>().PlayerJumpEvent += FlipState;
            startColor = affectedSprite.color;
            startColor.a = 0f;
            affectedSprite.color = startColor;
        }
        public void FlipState() {
            if (!isAppearing) {
                StartCoroutine(Appear(FlashLenght));
            }
        }
        IEnumerator Appear(float lenght) {
            float t = 0f;
            Color targetColor = startColor;
            targetColor.a = maxAplha;
            isAppearing = true;
            while (t < lenght) {
                t += Time.deltaTime;
                // Color.Lerp clamps the curve value to 0..1, so the peak alpha is 0.8 at most.
                affectedSprite.color = Color.Lerp(startColor, targetColor, EasingCurve.Evaluate(t / lenght));
                yield return null;
            }
            isAppearing = false;
            affectedSprite.color = startColor;
        }
    }
}
