using UnityEngine;
using FMODUnity;
using UnityEngine.SceneManagement;

namespace Bounce
{
    /// <summary>
    /// Colour set per world; GetLevelColor reads it with a 1-based index.
    /// </summary>
    [System.Serializable]
    public class LevelColorScheme
    {
        public Color backGroundColour;
        public Color liftColour;
        public Color wallColor;
        public Color dangerColor;
    }

    /// <summary>
    /// Maps a level number to a music track value; GetMusicTrack scans these in order.
    /// </summary>
    [System.Serializable]
    public class LevelMusic
    {
        public int level;
        public int music;
    }

    /// <summary>
    /// Lives in the title scene and copies its Inspector assignments into static fields so code in
    /// every later scene can reach them. Start fills every static, sets DynamicSFX's wall-sound
    /// settings and marks the splash as visited. It then loads either the scene that redirected to
    /// the title or, if none did, the last saved room. The static getters map a SurfaceType to a
    /// particle prefab or an FMOD event path, and a 1-based level or world number to a screenshot
    /// or colour scheme. They also look up a level's music track. Until Start has run, these
    /// statics hold their default values.
    /// </summary>
    public class PrefabReferences : MonoBehaviour
    {
        //Object Prefabs
        public GameObject whiteBasicSurfaceParticleEffect;
        public GameObject disappearingSurfaceParticleEffect;
        public GameObject smallDisappearingSurfaceParticleEffect;
        public GameObject gravityFlippedParticleSystem;

        public GameObject zeroGSmallDisappearingReference;



        //Screenshots
        public static GameObject whiteSurfaceImpactParticlePrefab;
        public static GameObject disappearingSurfaceParticleEffectPrefab;
        public static GameObject smallDisappearingSurfaceParticleEffectPrefab;
        public static GameObject flippedWhiteSurfaceImpactParticlePrefab;
        public static GameObject zeroGDisappearingSmall;
        public Sprite[] levelScreenShots;
        private static Sprite[] levelScreenShotReferences;

        //Level prefabs
        public LevelColorScheme[] levelSchemes;
        public LevelColorScheme defaultColorScheme;
        private static LevelColorScheme[] levelColorReferences;
        private static LevelColorScheme defaultColorSchemeReference;

        //Sound
        [EventRef]
        public string DefaultWallBounceSFX;
        public static string defaultWallBounceSound;

        [EventRef]
        public string MobileWallBounceSFX;
        [EventRef]
        public string DisappearingWallBOunceSFX;
        public static string disappearingWallBounceSound;


        [EventRef]
        public string DefaultUIClickSound;
        public static string defaultUiClickSound;


        //Fancy Player Prefab


        public GameObject fancyPlayerPrefab;
        public static GameObject FancyPlayerPrefabReference;

        //Dynamic Sounds
        public LevelMusic[] levelMusics;
        public static LevelMusic[] levelMusicsStatic;
        public DynamicSoundSettings dynamicWallSoundEasing;


        /// <summary>
        /// All statics are assigned before LoadScene so the next scene's Level.Awake and surface
        /// lookups can read them.
        /// </summary>
        void Start()
        {
            //Prefab References
            whiteSurfaceImpactParticlePrefab = whiteBasicSurfaceParticleEffect;
            disappearingSurfaceParticleEffectPrefab = disappearingSurfaceParticleEffect;
            smallDisappearingSurfaceParticleEffectPrefab = smallDisappearingSurfaceParticleEffect;
            levelScreenShotReferences = levelScreenShots;
            levelColorReferences = levelSchemes;
            defaultColorSchemeReference = defaultColorScheme;
            flippedWhiteSurfaceImpactParticlePrefab = gravityFlippedParticleSystem;
            zeroGDisappearingSmall = zeroGSmallDisappearingReference;


            //Sound
            defaultWallBounceSound = DefaultWallBounceSFX;
            disappearingWallBounceSound = DisappearingWallBOunceSFX;
            defaultUiClickSound = DefaultUIClickSound;
            DynamicSFX.BasicWallEventSoundSettings = dynamicWallSoundEasing;
            //Player Prefab
            FancyPlayerPrefabReference = fancyPlayerPrefab;

            //Dynamic sound
            levelMusicsStatic = levelMusics;

            // Set before loading so Level.Awake in the next scene does not redirect back to the
            // title.
            Level.hasVisitedSpashScreen = true;

            // An index of 0 means no level redirected here, since the int defaults to 0 and scene
            // 0 is the title, so the game resumes from the saved room.
            if (Level.startScreenIndex == 0)
            {
                SceneManager.LoadScene(Saving.GetLastRoom());
            }
            else
            {
                SceneManager.LoadScene(Level.startScreenIndex);
            }
        }

        /// <summary>
        /// The first entry with a matching level wins, and no match returns 0; levelMusicsStatic
        /// must already be set by Start, or the foreach throws.
        /// </summary>
        public static int GetMusicTrack(int level)
        {
            foreach (LevelMusic levelMusic in levelMusicsStatic)
            {
                if (levelMusic.level == level)
                {
                    return levelMusic.music;
                }
            }
            return 0;
        }


        /// <summary>
        /// Types not listed fall to default and return null, so callers must null-check the result.
        /// </summary>
        public static GameObject GetSurfaceEffect(SurfaceType type)
        {
            switch(type)
            {
                default:
                {
                    return null;
                }
                case SurfaceType.White_Basic:
                {
                    return whiteSurfaceImpactParticlePrefab;
                }
                case SurfaceType.Disappearing:
                {
                    return disappearingSurfaceParticleEffectPrefab;
                }
                case SurfaceType.Smol_Disappearing:
                {
                    return smallDisappearingSurfaceParticleEffectPrefab;
                }
                case SurfaceType.Flipped_White:
                {
                    return flippedWhiteSurfaceImpactParticlePrefab;
                }
                case SurfaceType.ZeroG_Small_Disappearing:
                    {
                        return zeroGDisappearingSmall;
                    }
            }
        }

        //Sound Retrieval functions
        public static string GetSurfaceSound(SurfaceType type)
        {
            switch (type)
            {
                default:
                    {
                        return defaultWallBounceSound;
                    }
                case SurfaceType.White_Basic:
                    {
                        return defaultWallBounceSound;
                    }
                case SurfaceType.Smol_Disappearing:
                    {
                        return disappearingWallBounceSound;
                    }
                case SurfaceType.Disappearing:
                    {
                        return disappearingWallBounceSound;
                    }
                case SurfaceType.ZeroG_Small_Disappearing:
                    {
                        return disappearingWallBounceSound;
                    }
            }
        }

        /// <summary>
        /// Level numbers are 1-based, e.g. with 3 screenshots levelIndex 1 returns element 0, while
        /// levelIndex 4 or 0 returns null.
        /// </summary>
        public static Sprite GetLevelScreenShot(int levelIndex)
        {
            int workingIndex = levelIndex - 1;
            if (workingIndex >= 0 && workingIndex < levelScreenShotReferences.Length)
            {
                return levelScreenShotReferences[workingIndex];
            }
            return null;
        }

        /// <summary>
        /// Same 1-based mapping, but an out-of-range world number returns the default scheme
        /// instead of null.
        /// </summary>
        public static LevelColorScheme GetLevelColor(int worldReference)
        {
            int workingIndex = worldReference - 1; 

            if (workingIndex >= 0 && workingIndex < levelColorReferences.Length)
            {
                return levelColorReferences[workingIndex];
            }
            return defaultColorSchemeReference;
        }
    }
}
