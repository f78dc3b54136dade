/*
 * Goal canvas for the final goal: before running the inherited transition coroutine, it enables
 * the background, marks the game cleared once in the session data and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

namespace Bounce
{
    public class FinalGoalRechedCanvas : GoalReachedCanvas
    {
        public override void ActivateCanvas()
        {
            backGround.enabled = true;
            Saving.SessionSaveData.GameClearedOnce = true;
            Saving.SaveData();
            StartCoroutine(GoalReachedCoroutine(1, goalReachedTransitionLenght, easing));
        }
    }
}
