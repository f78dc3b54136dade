/*
 * In edit mode and at runtime, Awake gives every SpriteRenderer found that lacks a
 * LevelColorSetter a new setter pointing at that sprite. Setting colorType by red channel: red
 * below 0.001 gives Danger, red above 0.98 gives Wall, and anything between keeps the setter's
 * default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Bounce
{
    [ExecuteInEditMode]
    public class AddAndCalibrateComponent : MonoBehaviour
    {
        private void Awake()
        {
            SpriteRenderer[] sprites = FindObjectsOfType<SpriteRenderer>();

            foreach (SpriteRenderer sprite in sprites)
            {
                if (sprite.GetComponent<LevelColorSetter>() == null)
                {
                    sprite.gameObject.AddComponent<LevelColorSetter>();
                    LevelColorSetter setter = sprite.gameObject.GetComponent<LevelColorSetter>();
                    setter.spriteToChange = sprite;

                    if (sprite.color.r < 0.001)
                    {
                        setter.colorType = ColorType.Danger;
                    }
                    else if (sprite.color.r > 0.98)
                    {
                        setter.colorType = ColorType.Wall;
                    }
                }
            }
        }
    }
}
