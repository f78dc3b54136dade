/*
 * Drives a bouncing ball: each frame Update hands the scaled frame time and horizontal input to
 * the current PlayerState, and BasicBounce integrates strafing and a gravity force, moves the
 * transform and asks TestForCollision for hits. A hit either restarts the state from rest with the
 * leftover time, or, on a surface with wallInfo, rebounds with its reflection velocity or calls
 * Die. Initialize binds the Level and its pause and goal events. The running flag gates all
 * movement; Die, GoalReached and pauses clear it, and Spawn sets it again after the grow-in
 * routine ends.
 */
using System.Collections;
using Transformation;
using UnityEngine;

namespace Bounce
{
    public class BouncingPlayer : MonoBehaviour
    {
        /// <summary>
        /// States receive the leftover part of a frame through EnterState's extraTime, so a state
        /// change inside a step still spends the whole frame.
        /// </summary>
        public abstract class PlayerState
        {
            protected BouncingPlayer player;

            public abstract void Update(float deltaTime, float xInput);
            public abstract void EnterState ( float extraTime );
            public abstract void EnterState ( float extraTime, Vector2 velocity );
            public abstract void ExitState();
        }

        public class BasicBounce : PlayerState
        {
            private VerletJump parameters;
            private float time;
            private Vector2 velocity;
            /// <summary>
            /// Gravity force at the start of the current step, kept between the two velocity
            /// half-updates.
            /// </summary>
            private Vector2 acceleratedGravity;
            private Vector2 strafeAcceleration;

            public BasicBounce ( BouncingPlayer player, VerletJump parameters )
            {
                this.parameters = parameters;
                this.player = player;
            }

            /// <summary>
            /// Restarts from rest: velocity is zeroed and the rest of the frame runs at once, so a
            /// plain landing drops all speed before gravity acts again.
            /// </summary>
            public override void EnterState(float extraTime)
            {
                time = 0;
                velocity = Vector2.zero;
                Update(extraTime, Input.GetAxis("Horizontal"));
            }

            /// <summary>
            /// Like the other overload, but starts from the given velocity and reports a jump to
            /// the level. Initialize and Die call it with zero extraTime, which runs a step of no
            /// length that still tests for collision.
            /// </summary>
            public override void EnterState ( float extraTime, Vector2 velocity )
            {
                player.currentLevel.PlayerJumped();
                time = 0;
                this.velocity = velocity;
                Update ( extraTime, Input.GetAxis ( "Horizontal" ) );
            }

            public override void ExitState()
            {
            }

            public override void Update(float deltaTime, float xInput)
            {
                acceleratedGravity = parameters.Gravity.Force(velocity, deltaTime);
                // Strafing only adds speed while below maxStrafeSpeed.x in the pressed direction,
                // and the clamp stops it at that limit: with a limit of 5, velocity.x of -4.9 and
                // a delta of -0.3, the result is -5. Input toward a direction already at the limit
                // matches no branch and leaves velocity.x as it is.
                if (xInput < 0 && velocity.x > -parameters.maxStrafeSpeed.x)
                {
                    float delta = deltaTime * xInput * parameters.xVelocityStrafeAcceleration;
                    // The multiplier applies while velocity.x is below underMaxStrafeSpeedLimit;
                    // the right-hand branch mirrors this with the negated limit.
                    if (velocity.x < parameters.underMaxStrafeSpeedLimit)
                        delta *= parameters.underMaxStrafeSpeedAccelerationMultiplier;
                    velocity.x = Mathf.Clamp(velocity.x + delta, -parameters.maxStrafeSpeed.x, float.PositiveInfinity);
                }
                else if (xInput > 0 && velocity.x < parameters.maxStrafeSpeed.x)
                {
                    float delta = deltaTime * xInput * parameters.xVelocityStrafeAcceleration;
                    if (velocity.x > -parameters.underMaxStrafeSpeedLimit)
                        delta *= parameters.underMaxStrafeSpeedAccelerationMultiplier;
                    velocity.x = Mathf.Clamp(velocity.x + delta, float.NegativeInfinity, parameters.maxStrafeSpeed.x);
                }
                else if (xInput == 0)
                {
                    // With no input, speed decays toward zero without crossing it: velocity.x 1,
                    // neutralInputAcceleration 10 and deltaTime 0.2 give -1, which is clamped to
                    // 0.
                    if (velocity.x > 0)
                        velocity.x = Mathf.Clamp(velocity.x - parameters.neutralInputAcceleration * deltaTime, 0, float.PositiveInfinity);
                    else
                        velocity.x = Mathf.Clamp(velocity.x + parameters.neutralInputAcceleration * deltaTime, float.NegativeInfinity, 0);
                }

                time += deltaTime;
                // Position uses the start-of-step gravity force, d = dt·(v + dt·a/2); the Vector2
                // result widens to a Vector3 with z 0.
                Vector3 displacement = deltaTime * (velocity + deltaTime * acceleratedGravity / 2);
                Vector3 targetPosition = player.playerTransform.position + displacement;

                // This and the correction two lines below add dt·(a_old + a_new)/2 in total: first
                // dt·a_old is added, then the force is measured at that predicted velocity and
                // half the difference is added.
                velocity += deltaTime * (acceleratedGravity + acceleratedGravity) / 2;
                Vector2 newRealAcceleration = parameters.Gravity.Force(velocity, deltaTime);
                velocity += deltaTime * (newRealAcceleration - acceleratedGravity) / 2;

                // Clamping follows the integration, so the velocity used for the bounce and the
                // leftover time is already limited.
                velocity = parameters.Gravity.ClampVelocity(velocity);

                var collision = player.TestForCollision(displacement);
                if (collision.HitSomething)
                {
                    // The ball stops short of the contact point by the collision offset scaled by
                    // skindepthMultiplier, not at the contact itself.
                    player.playerTransform.position = collision.GroundPoint - collision.CollisionpointoffSet * player.skindepthMultiplier;
                    // The unused distance to the target over the new speed gives the time left for
                    // the next state: 0.3 units left at speed 6 gives 0.05.
                    float actualDeltaTime = (targetPosition - player.playerTransform.position).magnitude / velocity.magnitude;

                    if (collision.wallInfo != null)
                    {
                        // Surfaces with wallInfo decide the outcome: a lethal impact kills the
                        // ball, otherwise the state restarts at once with the reflected velocity,
                        // which runs Update again for the leftover time.
                        BounceInformation bounceHit = collision.wallInfo.GetBounce ( collision.GroundNormal, velocity, collision.GroundPoint );
                        if ( bounceHit.LethalImpact )
                            player.Die ();
                        else
                            EnterState ( actualDeltaTime, bounceHit.ReflectionVelocity );
                        return;
                    }
                    else
                    {
                        EnterState(actualDeltaTime);
                        return;
                    }
                }

                player.playerTransform.position = targetPosition;
            }
        }

        /// <summary>
        /// Start sets this only when Initialize has not set it first.
        /// </summary>
        private PlayerState _currentState;

        public Transform[] boundaryPoints;
        public Transform[] bottomBoundaryPoints;
        /// <summary>
        /// Start overwrites both arrays from the boundary transforms: boundaryOffSets holds every
        /// boundary point followed by every bottom point, bottomBoundaryOffSets only the bottom
        /// ones.
        /// </summary>
        public Vector2[] boundaryOffSets;
        public Vector2[] bottomBoundaryOffSets;
        public float skindepthMultiplier;
        public Transform playerTransform;

        public VerletJump jumpParameters;
        public PlayerEffects playerEffects;
        private Level currentLevel;
        public ScreenShakeInfo playerDeathShake;
        /// <summary>
        /// Die, GoalReached, pauses and Initialize clear this; Spawn sets it when the grow-in ends.
        /// </summary>
        private bool running = true;
        private bool runningBeforePause;

        void Start()
        {
            playerTransform = gameObject.GetComponent<Transform>();

            boundaryOffSets = new Vector2[boundaryPoints.Length + bottomBoundaryPoints.Length];
            bottomBoundaryOffSets = new Vector2[bottomBoundaryPoints.Length];

            for ( int i = 0 ; i < boundaryPoints.Length ; i++ )
                boundaryOffSets[i] = boundaryPoints[i].localPosition;

            for ( int i = 0 ; i < bottomBoundaryPoints.Length ; i++ )
            {
                bottomBoundaryOffSets[i] = bottomBoundaryPoints[i].localPosition;
                boundaryOffSets[i + boundaryPoints.Length] = bottomBoundaryPoints[i].localPosition;
            }

            // Gravity is set back to OriginalGravity so a changed force does not carry into this
            // run; Initialize does the same.
            jumpParameters.Gravity = jumpParameters.OriginalGravity;

            if ( _currentState == null )
            {
                _currentState = new BasicBounce ( this, jumpParameters );
                // Starts from rest with one fixed time step already applied.
                _currentState.EnterState ( Constants.FixedTimeStep );
            }
        }

        public void Initialize ( Level currentLevel, Vector2 startVelocity )
        {
            this.currentLevel = currentLevel;
            jumpParameters.Gravity = jumpParameters.OriginalGravity;
            _currentState = new BasicBounce ( this, jumpParameters );
            // Movement waits until the grow-in coroutine calls Spawn, while EnterState still runs
            // its zero-length step with the start velocity at once.
            running = false;
            StartCoroutine ( PlayerSpawningRoutine ( playerTransform, playerEffects.minSize, playerEffects.originalSize, playerEffects.spawningEasing, playerEffects.spawningLenght, playerEffects.spawningParticleSystem, Spawn ) );
            _currentState.EnterState ( 0f, startVelocity );
            this.currentLevel.PlayerReachedGoalEvent += GoalReached;
            // Both time scales return to 1, so a level entered while paused still runs.
            Time.timeScale = 1f;
            WorldTime.TimeScale = 1f;
            this.currentLevel.GamePaused += Pause;
        }

        void Pause(bool pause)
        {
            // A resume gives back the state from before the pause, so a ball that is still
            // growing in or has reached the goal stays stopped.
            if(pause)
                runningBeforePause = running;
            running = !pause && runningBeforePause;
            if(pause)
            {
                Time.timeScale = 0;
                WorldTime.TimeScale = 0;
                // WorldTime's delta is refreshed right after its scale drops to zero instead of
                // waiting for the next frame.
                WorldTime.UpdateDeltaTime();
            }
            else
            {
                Time.timeScale = 1;
                WorldTime.TimeScale = 1;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // WorldTime advances before the running check, so the spawn routine, which reads
            // WorldTime.DeltaTime, keeps counting while the ball is stopped.
            WorldTime.UpdateDeltaTime ();
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                currentLevel.PauseGame();
            }
            if ( !running )
                return;

            TouchReader.XInput = Input.GetAxis ( "Horizontal" );
            // Frame time is scaled by playerDeltaTimeMultiplier before the state sees it; the
            // keyboard axis overwrites TouchReader.XInput on each running frame.
            _currentState.Update ( Time.deltaTime * jumpParameters.playerDeltaTimeMultiplier, TouchReader.XInput );

        }

        public CollisionPoint TestForCollision(Vector2 movement)
        {
            // Downward moves go to the one-way check, which also gets the bottom points; other
            // moves test the full set only.
            if (movement.y < 0)
            {
                return ActorStatics.CheckCollisionWithOneWayObstacles ( boundaryOffSets, bottomBoundaryOffSets, transform.position, movement );
            }
            return ActorStatics.CheckCollision ( boundaryOffSets, transform.position, movement );
        }

        public void Die()
        {
            // A ball that is growing in does not die again, so the zero-length step of EnterState
            // below ends when a killer covers the level position.
            if ( !running )
                return;
            currentLevel.PlayerDied();
            // Particles are placed at the point of death before the ball moves back to the level's
            // position, and the trail is cleared so it draws no line across that jump.
            GameObject death = Instantiate(playerEffects.deathParticleEffect);
            death.transform.position = playerTransform.position;
            playerTransform.position = currentLevel.gameObject.transform.position;
            playerEffects.playerTrail.Clear ();
            running = false;
            StartCoroutine ( PlayerSpawningRoutine ( playerTransform, playerEffects.minSize, playerEffects.originalSize, playerEffects.spawningEasing, playerEffects.spawningLenght, playerEffects.spawningParticleSystem, Spawn ) );
            _currentState.EnterState ( 0f, currentLevel.startPlayerVelocity );
            currentLevel.levelCamera.ShakeScreen(playerDeathShake);
            ActorStatics.PlayOneShotSound(playerEffects.deathSoundEvent);
        }

        public void GoalReached()
        {
            running = false;
        }

        public void Spawn()
        {
            running = true;
        }

        /// <summary>
        /// Scales the transform from startSize to endSize along curve over lenght of world time,
        /// then plays the particles and calls callBack. t grows before each sample, so with lenght
        /// 0.5 and steps of 0.2 the curve is sampled at 0.4, 0.8 and 1.2; Vector3.Lerp clamps the
        /// last, and the line after the loop sets endSize exactly.
        /// </summary>
        IEnumerator PlayerSpawningRoutine ( Transform transformToChange, Vector3 startSize, Vector3 endSize, AnimationCurve curve, float lenght, ParticleSystem systemToPlay, System.Action callBack )
        {
            float t = 0;
            while ( t <= lenght )
            {
                t += WorldTime.DeltaTime;
                transformToChange.localScale = Vector3.Lerp ( startSize, endSize, curve.Evaluate ( t / lenght ) );
                yield return null;
            }
            transformToChange.localScale = Vector3.Lerp ( startSize, endSize, 1 );
            systemToPlay.Play ();
            // For Die and Initialize this is Spawn, which sets running again.
            callBack.Invoke ();
            yield return null;
        }
    }
}
