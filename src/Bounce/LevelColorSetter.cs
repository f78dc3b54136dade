using UnityEngine;

namespace Bounce
{
    /// <summary>
    /// Gives the sprite the colour of its type from the current level's colour scheme.
    /// </summary>
    public class LevelColorSetter : MonoBehaviour
    {
        public SpriteRenderer spriteToChange;
        public ColorType colorType;

        void Start()
        {
            LevelColorScheme scheme = PrefabReferences.GetLevelColor(Level.CurrentLevel.levelNumber);
            switch (colorType)
            {
                case ColorType.Background:
                    spriteToChange.color = scheme.backGroundColour;
                    break;
                case ColorType.Lift:
                    spriteToChange.color = scheme.liftColour;
                    break;
                case ColorType.Wall:
                    spriteToChange.color = scheme.wallColor;
                    break;
                case ColorType.Danger:
                    spriteToChange.color = scheme.dangerColor;
                    break;
            }
        }
    }
}
