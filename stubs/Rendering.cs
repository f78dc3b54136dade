// Stand-in for Unity's rendering components (Camera, SpriteRenderer, Sprite, ParticleSystem,
// TrailRenderer): they keep the values the game sets and read; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TrailRenderer : Behaviour
    {
        public void Clear() { }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            public float duration;
        }

        public MainModule main = new MainModule { duration = 1 };
        public void Play() { }
        public void Stop() { }
    }

    /// <summary>An orthographic camera; aspect is 16:9 unless the host sets the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        /// <summary>The enabled camera whose object is tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 0.5f) * 2 * orthographicSize * aspect, centre.y + (position.y - 0.5f) * 2 * orthographicSize, position.z);
        }
    }
}
