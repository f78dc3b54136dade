/*
 * Forwards the current level's goal-reached event to a UnityEvent set in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Bounce
{
    public class PlayerReachedGoalEvent : MonoBehaviour
    {

        public UnityEvent playerReachedGoal;

        void Start()
        {
            Level.CurrentLevel.PlayerReachedGoalEvent += ActivateEvent;
        }

        void ActivateEvent()
        {
            playerReachedGoal?.Invoke();
        }
    }
}
