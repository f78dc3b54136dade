/*
 * Checks the game's rules one at a time: collision, wall bounces, clamped frame time, screen
 * shake, camera limits, prefab lookups, saving, wall sound pitch, moving hazards, the key and
 * projectiles. Each test first builds a room or a started game through the Game helper and then
 * calls the real components. Several tests read or set static state such as WorldTime,
 * Level.Player, Saving and DynamicSFX, so each one sets up its own room before using that state.
 */
using System.IO;
using System.Linq;
using Transformation;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Bounce.Tests
{
    /// <summary>The rules, branches and error paths that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void CollisionKeepsTheNearestHitAndOneWayObstaclesStopOnlyFallingBalls()
        {
            // With the velocity (0,-5) pointing down, the offset at y -0.5 is the lowest one, so
            // it is expected to be the hit that is kept.
            Game.Room(11);
            Vector2[] points = { new Vector2(0, -0.5f), new Vector2(0, 0) };
            Assert.Equal(points[0], ActorStatics.CheckCollision(points, new Vector2(-2, 0), new Vector2(0, -5)).CollisionpointoffSet);
            CollisionPoint hit = ActorStatics.CheckCollisionWithOneWayObstacles(new[] { points[1] }, new[] { points[0] }, new Vector2(-2, 0), new Vector2(0, -5));
            Assert.Equal(points[0], hit.CollisionpointoffSet);
            Assert.Equal(new Vector2(-2, -4), hit.GroundPoint);

            // In room 11 a ball at (4,0) moving down lands on the one-way platform, while the same
            // platform lets a ball at (4,-2) pass while it rises.
            Game.HoldBall();
            Game.PutBall(4, 0);
            Assert.Equal("OneWayPlatform", Level.Player.TestForCollision(new Vector2(0, -2)).wallInfo.name);
            Game.PutBall(4, -2);
            Assert.False(Level.Player.TestForCollision(new Vector2(0, 2)).HitSomething);
        }

        [Fact]
        public void WallsGiveAFixedFloorBounceSideThrowsAndScaledCeilingReflections()
        {
            Game.Room(1);
            var floor = Game.Find<BasicReflectiveWall>("Floor");
            // The floor's bounce has a fixed size: (3,-4) becomes (6,8) with magnitude 10, and the
            // much faster (1,-30) also leaves with magnitude 10.
            Vector2 bounce = floor.GetBounce(Vector2.up, new Vector2(3, -4), new Vector2(0, -4)).ReflectionVelocity;
            Assert.Equal(new Vector2(6, 8), bounce);
            Assert.Equal(10, floor.GetBounce(Vector2.up, new Vector2(1, -30), new Vector2(0, -4)).ReflectionVelocity.magnitude, 3);
            // Side contacts on the floor keep y at -2 and set the horizontal speed to 5, signed -5
            // in the first case and 5 in the mirrored one.
            Assert.Equal(new Vector2(-5, -2), floor.GetBounce(Vector2.right, new Vector2(3, -2), new Vector2(-10, -4.5f)).ReflectionVelocity);
            Assert.Equal(new Vector2(5, -2), floor.GetBounce(Vector2.left, new Vector2(-3, -2), new Vector2(30, -4.5f)).ReflectionVelocity);

            var side = Object.FindObjectsOfType<VerticalBounceWall>().First();
            Assert.Equal(new Vector2(4, 3), side.GetBounce(Vector2.right, new Vector2(-9, 3), new Vector2(-10, 0)).ReflectionVelocity);
            var ceiling = Object.FindObjectOfType<CeilingWall>();
            // The ceiling turns (2,6) into (2,-3): x is kept and y is reversed and halved.
            Assert.Equal(new Vector2(2, -3), ceiling.GetBounce(Vector2.up, new Vector2(2, 6), new Vector2(0, 7)).ReflectionVelocity);
            Assert.True(Object.FindObjectOfType<KillerSpikes>().GetBounce(Vector2.up, Vector2.down, Vector2.zero).LethalImpact);
        }

        [Fact]
        public void WorldTimeClampsLongFramesAndScreenShakeEndsAtZero()
        {
            Game.Room(1);
            float before = WorldTime.TimeSinceStart;
            // A 0.5 s frame is cut to MaxDeltaTime, and the clock moves only 0.1, which is the cap
            // this test expects.
            Engine.Frame(0.5f);
            Assert.Equal(WorldTime.MaxDeltaTime, WorldTime.DeltaTime);
            Assert.Equal(before + 0.1f, WorldTime.TimeSinceStart, 4);

            // A fixed 1/60 step makes the shake advance by a known amount each update, and the
            // 1000-update cap keeps a shake that never ends from hanging the test.
            WorldTime.DeltaTime = 1 / 60f;
            var shaker = new ScreenShaker();
            shaker.Shake(new ScreenShakeInfo { amount = 4, intensity = 0.5f, speed = 20, speedEasing = Scenes.Linear(), intensityEasing = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0)) });
            Vector2 offset = Vector2.one;
            // The intensity curve falls from 1 to 0, so the last offset must be zero, and updates
            // after the shake ends also return zero.
            for (int i = 0; i < 1000 && shaker.isEnabled; i++) offset = shaker.Update();
            Assert.False(shaker.isEnabled);
            Assert.Equal(Vector2.zero, offset);
            Assert.Equal(Vector2.zero, shaker.Update());

            shaker.Shake(new ScreenShakeInfo { amount = 4, intensity = 0.5f, speed = 20, speedEasing = Scenes.Linear(), intensityEasing = Scenes.Linear() });
            for (int i = 0; i < 1000 && shaker.isEnabled; i++) offset = shaker.Update();
            Assert.False(shaker.isEnabled);
        }

        [Fact]
        public void CameraClampsToItsLimitsAndCentresARoomNarrowerThanItsView()
        {
            Game.Room(1);
            var camera = Game.Find<PlatformerCamera>();
            Game.PutBall(29, 6);
            camera.Initialize(Level.PlayerTransform);
            // The ball at (29,6) would put the view past the right limit, so x is clamped to 31 -
            // 5·16/9, about 22.11.
            Assert.Equal(new Vector3(31 - 5 * 16f / 9f, 3, -10), camera.transform.position);

            // With the bottom-right limit at (-1,7) the room is narrower than the view, so the
            // camera centres on it at (-6, 7.5).
            camera.worldBottomRightLimitPoint.position = new Vector3(-1, 7);
            camera.Initialize(Level.PlayerTransform);
            Assert.Equal(new Vector3(-6, 7.5f, -10), camera.transform.position);
        }

        [Fact]
        public void PrefabReferencesCountRoomsFromOneAndFallBack()
        {
            Game.Room(1);
            // Screenshots are numbered from 1, so index 0 and LevelAmount+1 fall outside and give
            // null, while the colour lookup falls back to black.
            Assert.Equal("Level_1_ScreenShot", PrefabReferences.GetLevelScreenShot(1).name);
            Assert.Null(PrefabReferences.GetLevelScreenShot(0));
            Assert.Null(PrefabReferences.GetLevelScreenShot(Constants.LevelAmount + 1));
            Assert.Equal(PrefabReferences.GetLevelColor(1).wallColor, new Color(0.9f, 0.9f, 1));
            Assert.Equal(Color.black, PrefabReferences.GetLevelColor(0).backGroundColour);
            Assert.Equal(Color.black, PrefabReferences.GetLevelColor(Constants.LevelAmount + 1).backGroundColour);
            Assert.Equal("event:/Walls/Disappearing", PrefabReferences.GetSurfaceSound(SurfaceType.ZeroG_Small_Disappearing));
            // Playing an empty or null sound path is expected to write nothing.
            Assert.Equal("", Game.Output(() => { ActorStatics.PlayOneShotSound(""); ActorStatics.PlayOneShotSound(null); }));
        }

        [Fact]
        public void SaveIsReadBackFromItsFileAndWallPitchFollowsTheWayToTheGoal()
        {
            Game.Start();
            Assert.Equal(1, Saving.GetLastRoom());
            Saving.RoomCleared(3);
            // The save is forgotten after the room is cleared, so the state for room 3 must come
            // back from the saved file.
            Game.ForgetSave();
            Assert.True(Saving.GetRoomClearedState(3));
            Assert.False(Saving.GetRoomClearedState(2));

            DynamicSFX.BasicWallEventSoundSettings = new DynamicSoundSettings { minPitch = 0.8f, maxPitch = 1.6f, easing = Scenes.Linear() };
            DynamicSFX.UpdateSettings(new Vector3(10, 0), Vector3.zero);
            // Pitch runs linearly along the way between the two points: x 5 is halfway, giving
            // 1.2, x 10 gives 1.6, and x -5, which lies outside, clamps to 0.8.
            Assert.Equal(0.8f, DynamicSFX.GetBasicWallSoundPitch(new Vector2(-5, 0)), 4);
            Assert.Equal(1.2f, DynamicSFX.GetBasicWallSoundPitch(new Vector2(5, 0)), 4);
            Assert.Equal(1.6f, DynamicSFX.GetBasicWallSoundPitch(new Vector2(10, 0)), 4);
        }

        [Fact]
        public void PatrolCarriesTheTimeLeftIntoTheNextLegAndTheRouteWrapsWithItsEvent()
        {
            var host = Game.Room(4);
            var patrol = Game.Find<PatrollingThing>();
            // firstLeg is the time the first leg takes at 2 units per second; the expected y range
            // adds 0.9 s at that speed, with 0.1 of slack.
            float firstLeg = (patrol.transform.position.x - 8) / 2;
            WorldTime.TimeSinceStart += 2.9f;
            host.Frames(1);
            Assert.Equal(12, patrol.transform.position.x, 3);
            Assert.InRange(patrol.transform.position.y, 2 * (firstLeg + 0.9f), 2 * (firstLeg + 0.9f) + 0.1f);

            var route = Game.Find<RouteFollowingTeleporter>();
            // Within 100 frames the route must pass its last point, log its reset event and return
            // to point 0 at y 0.
            string log = Game.Output(() => host.Frames(100));
            Assert.Contains("route reset", log);
            Assert.Equal(0, route.currentPointIndex);
            Assert.Equal(0, route.transform.position.y);
        }

        [Fact]
        public void KeyTurningBackFromHalfwayFollowsTheWholeEasing()
        {
            var host = Game.Room(10);
            Game.HoldBall();
            var key = Game.Find<Key>();
            key.Activate(Vector2.up, Vector2.up, Vector2.zero);
            host.Frames(14);
            // After 14 frames the key is about halfway at 40–50 degrees; after the player dies, 7
            // frames of turning back must land between 15 and 27.
            Assert.InRange(key.graphicParent.localRotation.eulerAngles.z, 40, 50);
            Level.Player.Die();
            host.Frames(7);
            Assert.InRange(key.graphicParent.localRotation.eulerAngles.z, 15, 27);
        }

        [Fact]
        public void ReusedStarsKeepThePrefabSpeedAndProjectilesLaunchAtTheShooterSpeed()
        {
            Game.Room(6);
            var star = Object.Instantiate(Game.Find<StartDropper>().startPrefab).GetComponent<RainingStarMovement>();
            // Initializing the same star 50 times must keep its speed within -4 to -2, so the
            // speed is not compounded on each reuse.
            for (int i = 0; i < 50; i++)
            {
                star.Initialize(-4, Vector3.zero);
                Assert.InRange(star.speed, -4, -2);
            }

            var host = Game.Start(0, save => save.lastRoomIndex = 5);
            host.Frames(1);
            WorldTime.TimeSinceStart += 2.5f;
            host.Frames(1);
            var shot = Object.FindObjectsOfType<SimpleLinearProjectile>().Single();
            // After 2.5 s the shot has flown between 0.5 s and one frame more at speed 4, and the
            // expected drop is 0.01 wider on each side.
            Assert.InRange(6 - shot.transform.position.y, 4 * 0.5f - 0.01f, 4 * (0.5f + 1 / 60f) + 0.01f);
        }
    }
}
