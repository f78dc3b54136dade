/*
 * Game-wide values: gravity, default bound-check radius, level count, z offsets placing particles
 * in front of or behind, the FMOD VCA and master bus paths, and the fixed time step.
 */
using UnityEngine;

namespace Transformation
{
    public static class Constants
    {
        public const float Gravity = 5;

        public const float DefaultBoundCheckRadius = 5;
        public const int LevelAmount = 36;

        //Fmod & Sound
        public static Vector3 foregroundParticleOffSet = new Vector3(0, 0, -1);
        public static Vector3 backgroundParticleOffSet = new Vector3(0, 0, 1);

        public const string SFXVCAPath = "vca:/SFX";
        public const string MusicVCAPath = "vca:/Music";
        public const string MasterBusPath = "bus:/Master";

        //Control variables
        public static float FixedTimeStep = .02f;
    }
}
