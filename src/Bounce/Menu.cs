using UnityEngine;
using UnityEngine.SceneManagement;
using Transformation;

namespace Bounce
{
    /// <summary>
    /// The pause menu of a room: one button per room on a panel that shows while the game is
    /// paused.
    /// </summary>
    public class Menu : MonoBehaviour
    {
        public GameObject buttonPrefab;
        public GameObject panel;

        void Start()
        {
            for (int i = 1; i <= Constants.LevelAmount; i++)
            {
                GameObject button = Instantiate(buttonPrefab, panel.transform);
                button.name = "Room " + i;
                button.GetComponent<SceneChangingButton>().Initialize(i);
            }
            panel.SetActive(false);
            Level.CurrentLevel.GamePaused += ShowPanel;
        }

        void ShowPanel(bool paused)
        {
            panel.SetActive(paused);
        }

        public void ChangeScene(int targetLevel)
        {
            SceneManager.LoadScene(targetLevel);
        }

        public void ToggleFancyMode()
        {
            Saving.SessionSaveData.FancyModeEnabled = !Saving.SessionSaveData.FancyModeEnabled;
            Saving.SaveData();
        }
    }
}
