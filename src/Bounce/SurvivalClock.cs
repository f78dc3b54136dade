/*
 * Counts down from countdownTime seconds of WorldTime.TimeSinceStart, writing the time into the
 * clock text and a shadow copy. The shadow's scale pulses on a one-second cycle. When the time
 * reaches zero the component disables itself; a player death resets the start time and re-enables
 * it.
 */
using UnityEngine;
using TMPro;
using System;

namespace Bounce
{
    public class SurvivalClock : MonoBehaviour
    {
        public TextMeshPro clockText;
        float startTime;
        TimeSpan currentTime;

        public float countdownTime;

        public AnimationCurve shadowSizeEasing;
        public Vector3 shadowSizeScaling;
        Vector3 startShadowScale;
        public TextMeshPro shadow;

        void Start()
        {
            //Set Start Values and Events
            startTime = Transformation.WorldTime.TimeSinceStart;
            startShadowScale = shadow.transform.localScale;

            //GameEvents
            Level.FindObjectOfType<Level>().PlayerDeathEvent += ResetOnPlayerDeath;
        }

        void ResetOnPlayerDeath()
        {
            startTime = Transformation.WorldTime.TimeSinceStart;
            this.enabled = true;
        }

        void Update()
        {
            //Update Text
            currentTime = TimeSpan.FromSeconds((countdownTime - (Transformation.WorldTime.TimeSinceStart - startTime)));
            // The format string uses only argument {0}, so only two-digit seconds are shown, and
            // TimeSpan.Seconds is the 0–59 part, e.g. 65.4 s left shows "05".
            clockText.text = string.Format("{0}", currentTime.Seconds.ToString("00"), (currentTime.Milliseconds/10).ToString("00"));
            shadow.text = clockText.text;

            //Shadow Movement
            shadow.transform.localScale = Vector3.Lerp(startShadowScale, shadowSizeScaling, shadowSizeEasing.Evaluate((Transformation.WorldTime.TimeSinceStart - startTime)% 1));

            //End of Script --> Player died
            if (currentTime.TotalMilliseconds <= 0)
            {
                this.enabled = false;
            }
        }
    }
}
