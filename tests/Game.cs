using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Transformation;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Bounce.Tests
{
    /// <summary>
    /// Starts the game as its players do, through example/'s host and scenes, on a fresh save.
    /// </summary>
    static class Game
    {
        public static Host Start(int scene = 0, Action<SaveData> save = null)
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "bounce-tests", Guid.NewGuid().ToString());
            ForgetSave();
            save?.Invoke(Saving.SessionSaveData);
            foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) Input.SetKey(key, false);
            Level.hasVisitedSpashScreen = false;
            Level.startScreenIndex = 0;
            Time.timeScale = 1;
            WorldTime.TimeScale = 1;
            return new Host(scene);
        }

        /// <summary>Drops the loaded save, so the next use reads it from its file.</summary>
        public static void ForgetSave() =>
            typeof(Saving).GetField("sessionSaveData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        /// <summary>Opens the room as the saved room and lets the ball grow in.</summary>
        public static Host Room(int room, Action<SaveData> save = null)
        {
            var host = Start(0, s => { s.lastRoomIndex = room; save?.Invoke(s); });
            host.Frames(25);
            return host;
        }

        public static string Output(Action action)
        {
            var writer = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(writer);
            try { action(); }
            finally { Console.SetOut(console); }
            return writer.ToString();
        }

        public static T Find<T>(string name = null) where T : Component =>
            Object.FindObjectsOfType<T>().First(c => name == null || c.gameObject.name == name);

        public static Vector3 Ball => Level.PlayerTransform.position;

        public static void PutBall(float x, float y) => Level.PlayerTransform.position = new Vector3(x, y);

        /// <summary>A gravity with no pull and no speed holds the ball where it is.</summary>
        public static void HoldBall() => Level.Player.jumpParameters.Gravity = ScriptableObject.CreateInstance<BasicGravity>();

        public static int Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
    }
}
