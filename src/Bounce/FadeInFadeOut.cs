/*
 * Shows a TextMeshPro text once: after startDelay it fades alpha in, holds for showingLenght, then
 * fades out, all timed by WorldTime. Each phase takes its length, target alpha and easing from a
 * FadeInInformation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace Bounce
{
    /// <summary>
    /// Length, target alpha and easing curve for one fade phase.
    /// </summary>
    [System.Serializable]
    public class FadeInInformation
    {
        public float FadeLength;
        public float TargetAlpha;
        public AnimationCurve FadeEasing;
    }

    public class FadeInFadeOutText : MonoBehaviour
    {
        public FadeInInformation fadeIn;
        public FadeInInformation fadeOut;

        public float startDelay;
        public float showingLenght;

        public TextMeshPro text;

        private void Start()
        {
            StartCoroutine(ActorStatics.DoAfterDelay(startDelay, Activate));
        }

        private void Activate()
        {
            StartCoroutine(FadeText(fadeIn, fadeOut, showingLenght));
        }

        IEnumerator FadeText(FadeInInformation fadeIn, FadeInInformation fadeOut, float showingLength)
        {
            float t = 0f;
            // With FadeLength 0 the loop is skipped; otherwise the final frame's ratio can exceed
            // 1 before the loop ends.
            while (t < fadeIn.FadeLength)
            {
                t += Transformation.WorldTime.DeltaTime;
                text.alpha = Mathf.Lerp(0, fadeIn.TargetAlpha, fadeIn.FadeEasing.Evaluate(t / fadeIn.FadeLength));
                yield return null;
            }

            // The fade-in ends at alpha 1 whatever TargetAlpha is, and the fade-out below always
            // starts from 1.
            text.alpha = 1f;

            t = 0f;
            while (t < showingLength)
            {
                t += Transformation.WorldTime.DeltaTime;
                yield return null;
            }

            t = 0f;
            while (t < fadeOut.FadeLength)
            {
                t += Transformation.WorldTime.DeltaTime;
                text.alpha = Mathf.Lerp(1, fadeOut.TargetAlpha, fadeOut.FadeEasing.Evaluate(t / fadeOut.FadeLength));
                yield return null;
            }

            // The text ends fully transparent whatever fadeOut.TargetAlpha is.
            text.alpha = 0f;

            yield return null;
        }
    }
}
