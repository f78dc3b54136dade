/*
 * Adds a screenshot mode toggled by the O key. Entering it hides the UI and player, disables the
 * PlatformerCamera and sets both Unity's and WorldTime's time scales to zero; leaving restores
 * them. While the mode is active, P saves a PNG named after the active scene's build index into a
 * ScreenShots folder under the data path, scaled by sizeMultiplier. The horizontal and vertical
 * axes pan the main camera, and holding Z or X shrinks or grows its orthographic size.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Transformation;

namespace Bounce {
    public class ScreenShotCamera : MonoBehaviour {
        public PlatformerCamera platformerCamera;
        public GameObject UI, player;
        private bool active;
        public int sizeMultiplier = 1;
        public float speed = 3, zoomSpeed = 2;
        const string ScreenShotName = "Level_{0}_ScreenShot.png";
        private void Start() {
            // The camera reference is always replaced by the one found in the scene, while UI and
            // player are looked up only when left unset.
            platformerCamera = FindObjectOfType<PlatformerCamera>();
            if (UI == null) {
                UI = FindObjectOfType<Canvas>().gameObject;
            }

            if (player == null) {
                player = FindObjectOfType<BouncingPlayer>().gameObject;
            }
        }
        void Update() {
            if (Input.GetKeyDown(KeyCode.O)) {
                if (active) {
                    UI.SetActive(true);
                    active = false;
                    platformerCamera.enabled = true;
                    player.SetActive(true);
                    Time.timeScale = 1f;
                    WorldTime.TimeScale = 1f;
                    WorldTime.UpdateDeltaTime();
                } else {
                    UI.SetActive(false);
                    player.SetActive(false);
                    active = true;
                    platformerCamera.enabled = false;
                    Time.timeScale = 0f;
                    WorldTime.TimeScale = 0f;
                    WorldTime.UpdateDeltaTime();
                }
            }

            // The toggle is handled before this check, so O still works while the other controls
            // are skipped.
            if (!active) {
                return;
            }
            
            if (Input.GetKeyDown (KeyCode.P)) {
                try {
                    Application.CaptureScreenshot(Application.dataPath +  "/ScreenShots/" + string.Format(ScreenShotName, SceneManager.GetActiveScene().buildIndex), sizeMultiplier);
                }catch(UnityException) {
                    // An exception may be thrown after saving a screenshot even though the shot was saved.
                }
            }
            // Unscaled delta time is used here because scaled time is frozen at zero in this mode.
            Camera.main.transform.position += Time.unscaledDeltaTime * new Vector3(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), 0f) * speed;
            if(Input.GetKey(KeyCode.Z)) {
                Camera.main.orthographicSize -= zoomSpeed * Time.unscaledDeltaTime;
            } else if(Input.GetKey(KeyCode.X)) {
                Camera.main.orthographicSize += zoomSpeed * Time.unscaledDeltaTime;
            }
        }
    }
}
