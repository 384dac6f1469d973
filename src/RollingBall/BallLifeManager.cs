/*
 * On BallDeath, clears the ball's alive flag, sets game over, spawns DeadBall at the ball's
 * position and rotation, and destroys the ball. The entity must be a Component.
 */
using UnityEngine;
using RollingBall.UIInput;

namespace RollingBall
{
    class BallLifeManager : IObserver
    {
        public void OnNotify(IEntity entity, EventType @event)
        {
            if (@event == EventType.BallDeath)
            {
                BallMovementWithTurns.isAlive = false;
                GameOverManager.isGameOver = true;

                Transform ball = ((Component)entity).transform;
                Object.Instantiate(Resources.Load<GameObject>("DeadBall"), ball.position, ball.rotation);
                Object.Destroy(ball.gameObject);
            }
        }
    }
}
