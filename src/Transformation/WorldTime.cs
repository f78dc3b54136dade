using UnityEngine;

namespace Transformation
{
    public static class WorldTime
    {
        //Important everything that shouldn't be stopped during the pause menu has to be assigned no matter what getting a delta time of 0 !!!

        public const float MaxDeltaTime = 1f/10;

        private static float _deltaTime = 0f;
        /// <summary>
        /// Clamped to 0 to 0.1, so a 0.5 second stall advances game time by only 0.1.
        /// </summary>
        public static float DeltaTime
        {
            get { return Mathf.Clamp(_deltaTime, 0f, MaxDeltaTime); }
            set { _deltaTime = value; }
        }

        public static float TimeScale = 1;
        public static float TimeSinceStart = 0;

        /// <summary>
        /// Uses unscaled time, so Unity's Time.timeScale has no effect; pausing means setting
        /// TimeScale to 0. Something must call this once per frame.
        /// </summary>
        public static void UpdateDeltaTime()
        {
            DeltaTime = Time.unscaledDeltaTime * TimeScale;
            TimeSinceStart += DeltaTime;
        }
    }
}
