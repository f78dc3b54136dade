/*
 * Bootstraps each level scene. Awake first redirects to the title scene, build index 0, until the
 * splash has been visited, remembering which scene to return to. Otherwise it publishes itself as
 * Level.CurrentLevel and spawns and initialises the player. It also points the camera at the
 * player and saves this scene as the last room. It then relays player jump, death, goal and pause
 * notifications to event subscribers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Bounce
{
    public static class MonoExtensions
    {
        /// <summary>
        /// Pausing disables the behaviour so Unity stops calling its Update; passing false
        /// re-enables it.
        /// </summary>
        public static void Pause(this MonoBehaviour behaviour, bool state)
        {
            behaviour.enabled = !state;
        }
    }

    public class Level : MonoBehaviour
    {
        public GameObject playerGameObject;
        public PlatformerCamera levelCamera;

        public event System.Action PlayerJumpEvent;
        public event System.Action PlayerDeathEvent;
        public event System.Action PlayerReachedGoalEvent;
        public event System.Action<bool> GamePaused;


        /// <summary>
        /// Player and PlayerTransform are static for global access and are cleared in OnDestroy;
        /// CurrentLevel is not cleared there.
        /// </summary>
        public static Transform PlayerTransform;
        public Vector2 startPlayerVelocity = Vector2.zero;
        public static bool hasVisitedSpashScreen = false;
        public static int startScreenIndex;


        public static Level CurrentLevel;
        bool gameIsPaused;
        public static BouncingPlayer Player = null;
        public int levelNumber;

        public void Awake()
        {
            //checken ob Title-Screen besucht wurde
            if (!hasVisitedSpashScreen)
            {
                // Stored so PrefabReferences.Start can load this scene again after the title scene
                // sets the statics.
                startScreenIndex = SceneManager.GetActiveScene().buildIndex;
                SceneManager.LoadScene(0); //Title Screen
                return;
            }


            // Other components, such as PlayerReachedGoalEvent in its Start, read this static, so
            // it is set before the player is spawned.
            CurrentLevel = this;



            GameObject player;

            if (Saving.SessionSaveData.FancyModeEnabled == true && Saving.SessionSaveData.GameClearedOnce == true)
            {
                // The fancy prefab comes from the static that PrefabReferences.Start fills.
                player = Instantiate(PrefabReferences.FancyPlayerPrefabReference);
            }
            else
            {
                player = Instantiate(playerGameObject);
            }

            player.transform.position = transform.position;

            BouncingPlayer playerComponent = player.GetComponent<BouncingPlayer>();
            playerComponent.Initialize(this, startPlayerVelocity);
            Player = playerComponent;
            PlayerTransform = player.transform;

            levelCamera.Initialize(player.transform);

            // Saving this index on every level load lets Saving.GetLastRoom resume here.
            Saving.SessionSaveData.lastRoomIndex = SceneManager.GetActiveScene().buildIndex;
            Saving.SaveData();
        }




        #region Player Event Calling
        public void PlayerJumped()
        {
            PlayerJumpEvent?.Invoke();
        }

        public void PlayerReachedGoal()
        {
            Saving.RoomCleared(SceneManager.GetActiveScene().buildIndex);
            PlayerReachedGoalEvent?.Invoke();           
        }

        public void PlayerDied()
        {
            PlayerDeathEvent?.Invoke();
        }

        public void PauseGame()
        {
            // The pause flag toggles only when a handler is subscribed; with none, calling
            // PauseGame changes nothing.
            if(GamePaused != null)
            {
                gameIsPaused = !gameIsPaused;
                GamePaused(gameIsPaused);
            }
        }
        #endregion

        private void OnDestroy()
        {
            Player = null;
            PlayerTransform = null;
        }
    }
}
