using UnityEngine;

namespace Bounce
{
    [System.Serializable]
    public class DynamicSoundSettings
    {
        public float minPitch;
        public float maxPitch;
        public AnimationCurve easing;
    }

    /// <summary>
    /// The wall sound rises as the ball nears the goal of the room.
    /// </summary>
    public static class DynamicSFX
    {
        public static DynamicSoundSettings BasicWallEventSoundSettings;
        private static Vector2 goal;
        private static Vector2 start;

        public static void UpdateSettings(Vector3 goalPosition, Vector3 startPosition)
        {
            goal = goalPosition;
            start = startPosition;
        }

        public static float GetBasicWallSoundPitch(Vector2 hitPlace)
        {
            float progress = Mathf.Clamp01(1 - Vector2.Distance(hitPlace, goal) / Vector2.Distance(start, goal));
            DynamicSoundSettings settings = BasicWallEventSoundSettings;
            return Mathf.Lerp(settings.minPitch, settings.maxPitch, settings.easing.Evaluate(progress));
        }
    }
}
