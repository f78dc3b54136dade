/*
 * Debug keys: R reloads the current scene, 1 loads build index 0 and 2 loads build index 1. Only
 * the first match fires in a frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugControls : MonoBehaviour {

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.R)) {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        } else if (Input.GetKeyDown(KeyCode.Alpha1)) {
            SceneManager.LoadScene(0);
        } else if (Input.GetKeyDown(KeyCode.Alpha2)) {
            SceneManager.LoadScene(1);
        }
    }
}
