/*
 * Static helpers shared by actors: ground and collision queries using 2D line casts, one-shot FMOD
 * sounds, timed coroutines and bullet spawning. The collision checks treat each testing point as
 * an offset from the actor's centre and sweep it along the motion. They keep the nearest hit, then
 * cast again from the centre to refine the contact point and normal. The coroutines advance on
 * Transformation.WorldTime.DeltaTime, not Unity's Time. That value is clamped to at most 0.1 s and
 * is 0 while WorldTime.TimeScale is 0, so these coroutines stall while that clock is stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using FMODUnity;

namespace Bounce
{
    /// <summary>
    /// Result of a ground line cast; the GetGroundSamplePoint methods fill a miss with a zero point
    /// and an up normal, so callers must check HitSomething before using the point.
    /// </summary>
    public struct GroundSamplePoint
    {
        public Vector2 GroundPoint;
        public Vector2 GroundNormal;
        public bool HitSomething;

        public GroundSamplePoint(Vector2 GroundPoint, Vector2 GroundNormal, bool hitSomething)
        {
            this.HitSomething = hitSomething;
            this.GroundPoint = GroundPoint;
            this.GroundNormal = GroundNormal;
        }
    }

    /// <summary>
    /// Result of a swept collision check; CollisionpointoffSet is the testing-point offset,
    /// relative to the centre, whose sweep produced the nearest hit.
    /// </summary>
    public struct CollisionPoint
    {
        public Vector2 GroundPoint;
        public Vector2 GroundNormal;
        public Vector2 CollisionpointoffSet;
        public BouncableWall wallInfo;
        public bool HitSomething;

        public CollisionPoint(Vector2 GroundPoint, Vector2 GroundNormal, bool hitSomething, BouncableWall wallInfo, Vector2 CollisionPointoffSet)
        {
            this.HitSomething = hitSomething;
            this.GroundPoint = GroundPoint;
            this.GroundNormal = GroundNormal;
            this.wallInfo = wallInfo;
            this.CollisionpointoffSet = CollisionPointoffSet;
        }
    }

    public static class ActorStatics
    {
        /// <summary>
        /// Y height from which GetGroundHeight casts straight down.
        /// </summary>
        public static float RayCastStartHeight = 10;
        /// <summary>
        /// Both masks are resolved once, at static initialisation, from layer names, so the
        /// "Ground" and "OneWayObstacle" layers must exist in the project.
        /// </summary>
        public static LayerMask groundLayer = LayerMask.GetMask("Ground");
        public static LayerMask groundAndOneWayLayer = LayerMask.GetMask("Ground", "OneWayObstacle");


        /// <summary>
        /// Casts 100 units down from y = 10 at the given x, so only ground between y = 10 and y =
        /// -90 is found; on a miss the default hit point is zero and 0 is returned.
        /// </summary>
        public static float GetGroundHeight(float x)
        {
            Vector2 castPosition = new Vector2(x, RayCastStartHeight);
            Ray2D castingRay = new Ray2D(castPosition, Vector2.down);
            RaycastHit2D castHit = Physics2D.Raycast(castingRay.origin, castingRay.direction, 100, groundLayer);
            return castHit.point.y;
        }

        /// <summary>
        /// Casts from startingPos to endPosition against Ground only; the first collider along the
        /// line supplies the point and normal.
        /// </summary>
        public static GroundSamplePoint GetGroundSamplePoint(Vector2 startingPos, Vector2 endPosition)
        {
            RaycastHit2D hit = Physics2D.Linecast(startingPos, endPosition, groundLayer);
            GroundSamplePoint samplePoint;
            if (hit.collider == null) //Nochts getroffen
            {
                samplePoint.GroundPoint = Vector2.zero;
                samplePoint.GroundNormal = Vector2.up;
                samplePoint.HitSomething = false;
            }
            else
            {
                samplePoint.GroundPoint = hit.point;
                samplePoint.GroundNormal = hit.normal;
                samplePoint.HitSomething = true;
            }

            return samplePoint;
        }

        /// <summary>
        /// Shifts both ends by offSet before casting, e.g. start (0,1), end (0,-1), offset (0.5,0)
        /// casts from (0.5,1) to (0.5,-1); the debug line stays visible for 0.05 s.
        /// </summary>
        public static GroundSamplePoint GetGroundSamplePoint(Vector2 startingPos, Vector2 endPos, Vector2 offSet)
        {
            startingPos += offSet;
            endPos += offSet;

            RaycastHit2D hit = Physics2D.Linecast(startingPos, endPos, groundLayer);
            Debug.DrawLine(startingPos, endPos, Color.cyan, 0.05f);


            GroundSamplePoint samplePoint;

            if (hit.collider == null) //Nochts getroffen
            {
                samplePoint.GroundPoint = Vector2.zero;
                samplePoint.GroundNormal = Vector2.up;
                samplePoint.HitSomething = false;
            }
            else
            {
                samplePoint.GroundPoint = hit.point;
                samplePoint.GroundNormal = hit.normal;

                // Draws the negated normal, pointing into the surface, at the end's x and the
                // hit's height for 0.25 s.
                Debug.DrawRay(new Vector2(endPos.x, hit.point.y), -hit.normal, Color.red, 0.25f);
                samplePoint.HitSomething = true;
            }

            return samplePoint;
        }

        /// <summary>
        /// Each testing point is swept from point + centre to point + centre + motion, and the
        /// shortest hit distance wins, e.g. with motion (0,-2), a left point hitting at 0.8 beats a
        /// right point hitting at 1.2.
        /// </summary>
        public static CollisionPoint CheckCollision(Vector2[] testingPoints, Vector2 centerPosition, Vector2 motion)
        {
            // Starting at infinity lets the first hit found always be accepted.
            float hitDistance = Mathf.Infinity;

            CollisionPoint collisionInfo;
            collisionInfo = new CollisionPoint();
            collisionInfo.HitSomething = false;

            RaycastHit2D currentHitInformation;

            for (int i = 0; i < testingPoints.Length; i++)
            {
                //Get the current Hit information from Raycasts
                currentHitInformation = Physics2D.Linecast(testingPoints[i] + centerPosition, testingPoints[i]+ motion + centerPosition, groundLayer);

                //If it is the nearest hit save the hit position
                if (currentHitInformation.collider != null && currentHitInformation.distance < hitDistance)
                {
                    collisionInfo.HitSomething = true;
                    // wallInfo is null when the hit collider carries no BouncableWall.
                    collisionInfo.wallInfo = currentHitInformation.collider.gameObject.GetComponent<BouncableWall>();
                    collisionInfo.CollisionpointoffSet = testingPoints[i];
                    collisionInfo.GroundNormal = currentHitInformation.normal;
                    collisionInfo.GroundPoint = currentHitInformation.point;
                    // The distance is saved before the centre re-cast, so later comparisons still
                    // use the sweep distance of the testing point.
                    hitDistance = currentHitInformation.distance;

                    // Re-casts from the centre to the hit point; if that line meets ground, its
                    // point and normal replace the swept ones, while the offset and distance stay
                    // from the sweep.
                    currentHitInformation = Physics2D.Linecast(centerPosition, currentHitInformation.point, groundLayer);

                    if(currentHitInformation.collider != null)
                    {
                        collisionInfo.GroundNormal = currentHitInformation.normal;
                        collisionInfo.GroundPoint = currentHitInformation.point;
                    }
                }
            }


            return collisionInfo;
        }

        /// <summary>
        /// The bottom points also see one-way obstacles; the other points see only Ground. The body
        /// pass runs second, so a nearer ground hit there overrides a bottom-point hit.
        /// </summary>
        public static CollisionPoint CheckCollisionWithOneWayObstacles(Vector2[] testingPoints, Vector2[] bottomtestingPoints, Vector2 centerPosition, Vector2 motion)
        {
            // One hitDistance spans both passes, so a body-point hit replaces a bottom-point hit
            // only when strictly nearer; bottom-pass hits keep their raw point and normal because
            // that pass does no centre re-cast.
            float hitDistance = Mathf.Infinity;

            CollisionPoint collisionInfo;
            collisionInfo = new CollisionPoint();
            collisionInfo.HitSomething = false;

            RaycastHit2D currentHitInformation;

            //Separate versions for first hitting a Ground and then checking for other hits, which would then not create sounds etc.
            for (int i = 0; i < bottomtestingPoints.Length; i++)
            {
                //Get the current Hit information from Raycasts
                currentHitInformation = Physics2D.Linecast(bottomtestingPoints[i] + centerPosition, bottomtestingPoints[i] + motion + centerPosition, groundAndOneWayLayer);

                //If it is the nearest hit save the hit position
                if (currentHitInformation.collider != null && currentHitInformation.distance < hitDistance)
                {
                    collisionInfo.GroundPoint = currentHitInformation.point;
                    collisionInfo.GroundNormal = currentHitInformation.normal;
                    collisionInfo.HitSomething = true;
                    collisionInfo.wallInfo = currentHitInformation.collider.gameObject.GetComponent<BouncableWall>();
                    collisionInfo.CollisionpointoffSet = bottomtestingPoints[i];
                    hitDistance = currentHitInformation.distance;
                }
            }

            for (int i = 0; i < testingPoints.Length; i++)
            {
                //Get the current Hit information from Raycasts
                currentHitInformation = Physics2D.Linecast(testingPoints[i] + centerPosition, testingPoints[i] + motion + centerPosition, groundLayer);

                //If it is the nearest hit save the hit position
                if (currentHitInformation.collider != null && currentHitInformation.distance < hitDistance)
                {
                    collisionInfo.HitSomething = true;
                    collisionInfo.wallInfo = currentHitInformation.collider.gameObject.GetComponent<BouncableWall>();
                    collisionInfo.CollisionpointoffSet = testingPoints[i];
                    collisionInfo.GroundNormal = currentHitInformation.normal;
                    collisionInfo.GroundPoint = currentHitInformation.point;
                    hitDistance = currentHitInformation.distance;

                    // The refining cast uses groundLayer only, so one-way obstacles between the
                    // centre and the hit point are ignored here.
                    currentHitInformation = Physics2D.Linecast(centerPosition, currentHitInformation.point, groundLayer);

                    if (currentHitInformation.collider != null)
                    {
                        collisionInfo.GroundNormal = currentHitInformation.normal;
                        collisionInfo.GroundPoint = currentHitInformation.point;
                    }
                }
            }

            return collisionInfo;
        }


        /// <summary>
        /// A null or empty event path plays nothing; otherwise the FMOD event is fired once without
        /// a stored instance.
        /// </summary>
        public static void PlayOneShotSound(string EventReference)
        {
            if(string.IsNullOrEmpty(EventReference))
            {
                return;
            }
            RuntimeManager.PlayOneShot(EventReference); 
        }


        /// <summary>
        /// t accumulates world delta time and t / lenght feeds the easing curve, e.g. lenght 0.5 at
        /// 0.02 s per frame takes 25 frames; with lenght &lt;= 0 the loop is skipped.
        /// </summary>
        public static IEnumerator ChangeScale(
    Transform transformToChange, float lenght, Vector3 startSize, Vector3 targetSize, AnimationCurve easing, System.Action callBack = null)
        {
            //Scaling Larger
            float t = 0f;
            while (t < lenght)
            {
                t += Transformation.WorldTime.DeltaTime;
                transformToChange.localScale = Vector3.Lerp(startSize, targetSize, easing.Evaluate(t / lenght));
                yield return null;
            }

            // The last frame can push t past lenght, so the scale is snapped exactly to the target
            // before the callback runs.
            transformToChange.localScale = targetSize;
            callBack?.Invoke();
        }


        /// <summary>
        /// Waits at least lenght seconds of world time before invoking the callback; with lenght
        /// &lt;= 0 the callback runs on the coroutine's first step without yielding.
        /// </summary>
        public static IEnumerator DoAfterDelay(float lenght, System.Action callBack)
        {
            float t = 0f;
            while (t < lenght)
            {
                t += Transformation.WorldTime.DeltaTime;
                yield return null;
            }

            callBack?.Invoke();
        }

        public static void ShootBullet(GameObject bulletPrefab, Vector2 position, Vector2 direction)
        {
            GameObject bulletInstance = GameObject.Instantiate(bulletPrefab);
            bulletInstance.transform.position = position;
            // Setting the right axis turns the instance's local +X to face along direction; the
            // instance has no parent and is not returned.
            bulletInstance.transform.right = direction;
        }
    }
}
