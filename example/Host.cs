/*
 * Drives the game from text commands read from standard input. Main hands each line to Run, which
 * splits it into a command word and an argument. It then advances the engine by whole frames, sets
 * or presses keys through the keys table, clicks buttons or moves sliders found by GameObject
 * name, or logs a state line. After every frame, WatchLevel looks for a newly current Level and
 * hooks logging handlers onto its events. Those handlers update the shared Paused flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Bounce
{
    /// <summary>
    /// The host's part: loads scene 0, steps frames of 1/60 s and turns typed commands into input.
    /// It prints a line for each scene load, jump, death, goal and pause.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Each frame advances the engine by this step, so "frames 60" covers one second of game
        /// time.
        /// </summary>
        public const float FrameStep = 1f / 60f;

        /// <summary>
        /// Maps argument words to key codes for hold, release and press; a word missing from this
        /// table makes the indexer in Run throw KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
        {
            { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow },
            { "escape", KeyCode.Escape }, { "r", KeyCode.R }, { "1", KeyCode.Alpha1 }, { "2", KeyCode.Alpha2 },
            { "o", KeyCode.O }, { "p", KeyCode.P }, { "z", KeyCode.Z }, { "x", KeyCode.X }
        };

        /// <summary>
        /// The last Level whose events were hooked; comparing against it keeps each level from
        /// being subscribed more than once.
        /// </summary>
        Level watchedLevel;
        public bool Paused { get; private set; }

        public Host(int startScene = 0)
        {
            Scenes.Register();
            Engine.Start(startScene);
        }

        public static void Main()
        {
            var host = new Host();
            string line;
            // ReadLine returns null at end of input, which ends the loop and the program.
            while ((line = Console.ReadLine()) != null)
            {
                host.Run(line);
            }
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Frame(FrameStep);
                // Checking after every frame means a level that appears during a frame gets its
                // handlers before the next frame runs.
                WatchLevel();
            }
        }

        void WatchLevel()
        {
            Level level = Level.CurrentLevel;
            // Returns when no level exists or the level is already hooked, so handlers are never
            // added twice to the same level.
            if (level == null || level == watchedLevel) return;
            watchedLevel = level;
            Paused = false;
            level.PlayerJumpEvent += () => Debug.Log("jump");
            level.PlayerDeathEvent += () => Debug.Log("death");
            level.PlayerReachedGoalEvent += () => Debug.Log("goal");
            // The assignment stores the reported state in Paused before it picks the log text, so
            // "state" later reports the same value.
            level.GamePaused += paused => Debug.Log((Paused = paused) ? "paused" : "resumed");
        }

        public void Run(string command)
        {
            // Split with a count of 2 splits only at the first space: "slide MusicSlider 0.25"
            // gives "slide" and "MusicSlider 0.25".
            string[] words = command.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "frames":
                    // int.Parse throws on an empty or non-numeric argument, so "frames" needs a
                    // count.
                    Frames(int.Parse(argument));
                    break;
                case "hold":
                    Input.SetKey(keys[argument], true);
                    break;
                case "release":
                    Input.SetKey(keys[argument], false);
                    break;
                case "press":
                    Input.PressKey(keys[argument]);
                    break;
                case "click":
                    // Takes the first button whose GameObject name equals the whole argument, so
                    // button names containing spaces still match.
                    Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == argument);
                    if (button == null) Debug.Log("no active button " + argument);
                    else button.onClick.Invoke();
                    break;
                case "slide":
                    int split = argument.LastIndexOf(' ');
                    // The slider name is everything before the last space and the value is
                    // everything after it. For "MusicSlider 0.25", split is 11, so the name is
                    // "MusicSlider" and the value is 0.25. With no space, split is -1 and Math.Max
                    // makes the name empty.
                    Slider slider = UnityEngine.Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.gameObject.name == argument.Substring(0, Math.Max(split, 0)));
                    if (slider == null) Debug.Log("no active slider " + argument);
                    else slider.value = float.Parse(argument.Substring(split + 1), CultureInfo.InvariantCulture);
                    break;
                case "state":
                    Transform ball = Level.PlayerTransform;
                    Camera camera = Camera.main;
                    Debug.Log("scene " + SceneManager.GetActiveScene().buildIndex + " ball " + (ball == null ? "none" : ball.position.ToString()) + " paused " + Paused + " camera " + (camera == null ? "none" : camera.transform.position.ToString()));
                    break;
                // A blank or all-space line trims to "" and does nothing, instead of being
                // reported as an unknown command.
                case "":
                    break;
                default:
                    Debug.Log("unknown command: " + command);
                    break;
            }
        }
    }
}
