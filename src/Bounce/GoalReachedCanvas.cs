using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Transformation;

namespace Bounce
{
    /// <summary>
    /// Fades the background in once the goal is reached, then opens the next room.
    /// </summary>
    public class GoalReachedCanvas : MonoBehaviour
    {
        public Image backGround;
        public float goalReachedTransitionLenght;
        public AnimationCurve easing;

        void Start()
        {
            Level.CurrentLevel.PlayerReachedGoalEvent += ActivateCanvas;
        }

        public virtual void ActivateCanvas()
        {
            backGround.enabled = true;
            StartCoroutine(GoalReachedCoroutine(SceneManager.GetActiveScene().buildIndex + 1, goalReachedTransitionLenght, easing));
        }

        protected IEnumerator GoalReachedCoroutine(int targetScene, float length, AnimationCurve easing)
        {
            Color color = backGround.color;
            float t = 0f;
            while (t < length)
            {
                t += WorldTime.DeltaTime;
                color.a = Mathf.Lerp(0, 1, easing.Evaluate(t / length));
                backGround.color = color;
                yield return null;
            }
            SceneManager.LoadScene(targetScene);
        }
    }
}
