/*
 * A level-select button. Initialize stores the target level, hooks the Button's click and finds
 * the parent Menu. It also writes the level number, shows the rainbow image if that room is
 * cleared and swaps in the level screenshot when one exists. Clicking plays the impact sound and
 * asks the menu to change scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using FMODUnity;

namespace Bounce
{
    public class SceneChangingButton : MonoBehaviour
    {
        Menu menu;
        public int targetLevel;
        public TextMeshProUGUI LevelNumber;
        public Image rainbowImage;
        public Image levelScreenShot;
        [EventRef]
        public string impactEvent;
    

        public void Initialize(int targetLevel)
        {
            this.targetLevel = targetLevel;
            // Each call adds another listener, so calling Initialize twice makes one click run
            // OnClick twice.
            GetComponent<Button>().onClick.AddListener(OnClick); 

            //Finding My Menu and Changingmenu script
            menu = GetComponentInParent<Menu>();

            //Setting Level Num on Button
            LevelNumber.text = targetLevel.ToString();

            //Setting Rainbow
            if(Saving.GetRoomClearedState(targetLevel))
            {
                if(rainbowImage != null)
                {
                    rainbowImage.enabled = true;
                }
            }
            else if(rainbowImage != null)
            {
                rainbowImage.enabled = false;
            }

            //Setting Level Screenshots
            Sprite screenShot = PrefabReferences.GetLevelScreenShot(targetLevel);
            // A level without a screenshot keeps whatever sprite the image already had.
            if(screenShot != null)
            {
                levelScreenShot.sprite = PrefabReferences.GetLevelScreenShot(targetLevel);
            }
        }

        void OnClick()
        {
            ActorStatics.PlayOneShotSound(impactEvent);
            menu.ChangeScene(targetLevel);
        }
    }
}
