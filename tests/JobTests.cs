/*
 * Each test boots the game through Game.Start or Game.Room on a fresh save in a new temporary
 * folder. It then advances play with host.Frames and with scripted input given to host.Run as text
 * such as "hold right" or "click Room 3". Checks cover scene indices, transforms, component
 * fields, the save.json file and console lines captured by Game.Output. Game.Start clears every
 * key, both time scales and the title flags before building a host, and Game.Room also runs 25
 * frames so the ball has grown in. Game state is reached through static members such as
 * Level.Player and Saving.SessionSaveData, and the assembly runs the tests one at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Transformation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Bounce.Tests
{
    /// <summary>One test a job of the game, each started from scene 0.</summary>
    public class JobTests
    {
        [Fact]
        public void TitlePublishesItsReferencesAndOpensTheSavedRoom()
        {
            var host = Game.Start();
            // Two frames let scene 0 run and hand over to the saved room; on a fresh save that is
            // scene 1, and the title flag that Game.Start cleared is set by then.
            host.Frames(2);
            Assert.Equal(1, Game.Scene);
            Assert.True(Level.hasVisitedSpashScreen);
            Assert.Equal("Level_1_ScreenShot", PrefabReferences.GetLevelScreenShot(1).name);

            // Game.Room starts over on a new save whose lastRoomIndex is 4, so the title now opens
            // scene 4 instead.
            Game.Room(4);
            Assert.Equal(4, Game.Scene);
        }

        [Fact]
        public void OpeningARoomDirectlyPassesThroughTheTitle()
        {
            // With the title flag cleared by Game.Start, starting at scene 5 detours through scene
            // 0, which then returns to scene 5; three frames cover the round trip.
            string log = Game.Output(() => Game.Start(5).Frames(3));
            Assert.Equal(5, Game.Scene);
            // [\s\S]* matches any run of characters, line breaks included, so the pattern only
            // asks that the three loads appear in this order.
            Assert.Matches("scene 5 loaded[\\s\\S]*scene 0 loaded[\\s\\S]*scene 5 loaded", log);
            Assert.NotNull(Level.Player);
        }

        [Fact]
        public void RoomSpawnsTheBallGrowsItInSnapsTheCameraAndSavesTheRoom()
        {
            var host = Game.Start(0, save => save.lastRoomIndex = 3);
            host.Frames(1);
            Assert.Equal(new Vector3(-6, 0), Game.Ball);
            Assert.Equal("Player(Clone)", Level.Player.name);
            // The camera has snapped so its left edge sits at x -11: with orthographic size 5 and
            // aspect 16/9 the half-width is 5 × 16/9 ≈ 8.889, putting the centre near -2.111,
            // checked to 3 decimal places.
            Assert.Equal(-11 + 5 * 16f / 9f, Camera.main.transform.position.x, 3);
            // The room index is already written to save.json within that first frame.
            Assert.Contains("\"lastRoomIndex\":3", File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json")));

            // Five frames later the ball is still growing, its scale between 0.1 and 0.9, and has
            // not left the spawn point; after 30 more it is full size and has fallen below -0.5.
            host.Frames(5);
            Assert.InRange(Level.PlayerTransform.localScale.x, 0.1f, 0.9f);
            Assert.Equal(new Vector3(-6, 0), Game.Ball);
            host.Frames(30);
            Assert.Equal(Vector3.one, Level.PlayerTransform.localScale);
            Assert.True(Game.Ball.y < -0.5f);
        }

        /// <summary>
        /// Runs the host one frame at a time and returns, for each frame, how far the ball moved
        /// along x during it; a positive entry means it moved right.
        /// </summary>
        static List<float> XSteps(Host host, int frames)
        {
            var steps = new List<float>();
            for (int i = 0; i < frames; i++)
            {
                float x = Game.Ball.x;
                host.Frames(1);
                steps.Add(Game.Ball.x - x);
            }
            return steps;
        }

        [Fact]
        public void GravityPullsAndSteeringAcceleratesUpToTheCapThenStops()
        {
            var host = Game.Room(1);
            // The ball is sampled over two equal 5-frame spans; if y falls by 0.2 and then by 0.6,
            // the second difference (-0.6) is below the first (-0.2), so the check demands a fall
            // that speeds up.
            float y0 = Game.Ball.y;
            host.Frames(5);
            float y1 = Game.Ball.y;
            host.Frames(5);
            Assert.True(y1 < y0 && Game.Ball.y - y1 < y1 - y0);

            host.Run("hold right");
            List<float> steps = XSteps(host, 150);
            // Holding right must reach a step of 0.1 per frame, within 0.0005, and after the first
            // 60 frames at most three steps may exceed 0.1005.
            Assert.Contains(steps, dx => Mathf.Abs(dx - 0.1f) < 0.0005f);
            Assert.True(steps.Skip(60).Count(dx => dx > 0.1005f) <= 3);
            // The first step being under half the largest shows the speed builds up from rest
            // rather than starting at the cap.
            Assert.True(steps[0] < steps.Max() / 2);

            // After release every step stays between 0 and the cap, so the ball slows without
            // reversing, and the last step is exactly zero; the camera must by then be within 2
            // units of the ball along x.
            host.Run("release right");
            steps = XSteps(host, 60);
            Assert.All(steps, dx => Assert.InRange(dx, 0, 0.1005f));
            Assert.Equal(0, steps.Last());
            Assert.InRange(Camera.main.transform.position.x, Game.Ball.x - 2, Game.Ball.x + 2);
        }

        [Fact]
        public void BounceReflectsPlaysARisingSoundAndLeavesAParticleThatRemovesItself()
        {
            var host = Game.Room(1);
            // The 45 frames of output must show the bounce sound with its pitch followed by a jump
            // line, in that order, while a particle's destroyer exists and the ball is back above
            // -3.5.
            string log = Game.Output(() => host.Frames(45));
            Assert.Matches("sound event:/Walls/Bounce pitch [0-9.]+\\s+jump", log);
            Assert.NotNull(Object.FindObjectOfType<TestParticleEffectDestroyer>());
            Assert.True(Game.Ball.y > -3.5f);
            // Forty frames later no TestParticleEffectDestroyer is left, so the effect has removed
            // itself.
            host.Frames(40);
            Assert.Null(Object.FindObjectOfType<TestParticleEffectDestroyer>());

            host.Run("hold right");
            log = Game.Output(() => host.Frames(330));
            // Each bounce pitch logged over 330 frames is parsed; Zip pairs each pitch with the
            // next, so 1.0, 1.1, 1.2 would give (1.0, 1.1) and (1.1, 1.2), and every pair must
            // strictly rise.
            var pitches = Regex.Matches(log, "Walls/Bounce pitch ([0-9.]+)").Select(m => float.Parse(m.Groups[1].Value)).ToList();
            Assert.True(pitches.Count > 3);
            Assert.True(pitches.Zip(pitches.Skip(1), (a, b) => b > a).All(rising => rising));
        }

        [Fact]
        public void KeyDisappearingWallBounceEventAndCameraSettingsReactToBounces()
        {
            var host = Game.Room(10);
            var key = Game.Find<Key>();
            var camera = Game.Find<PlatformerCamera>();
            // A bounce near x 4 must log Key/Activated exactly once in 80 frames, turn the key
            // graphic to 90° about z (to 2 decimal places) and set the camera's target offset to
            // (0, 2).
            Game.PutBall(4, -2);
            string log = Game.Output(() => host.Frames(80));
            Assert.Single(Regex.Matches(log, "Key/Activated"));
            Assert.Equal(90, key.graphicParent.localRotation.eulerAngles.z, 2);
            Assert.Equal(new Vector3(0, 2), camera.targetPositionOffSet);

            // A bounce near x 14 makes the wall named Glass drop out of the search, and one near x
            // 9 brings it back.
            Game.PutBall(14, -2);
            host.Frames(80);
            Assert.DoesNotContain(Object.FindObjectsOfType<DisappearingWall>(), wall => wall.name == "Glass");
            Game.PutBall(9, -2);
            host.Frames(80);
            Assert.Contains(Object.FindObjectsOfType<DisappearingWall>(), wall => wall.name == "Glass");

            // Death undoes all of it within 40 frames: the key turns back to 0°, the camera offset
            // returns to zero, and a later bounce near x 4 activates the key again.
            Level.Player.Die();
            host.Frames(40);
            Assert.Equal(0, key.graphicParent.localRotation.eulerAngles.z, 2);
            Assert.Equal(Vector3.zero, camera.targetPositionOffSet);
            Game.PutBall(4, -2);
            Assert.Contains("Key/Activated", Game.Output(() => host.Frames(80)));
        }

        [Fact]
        public void SpikesKillAndTheBallRespawnsAtTheRoomStart()
        {
            var host = Game.Room(1);
            Game.PutBall(-8.5f, -2);
            string log = "";
            // Stepping one frame at a time and stopping on the first "death" line leaves the
            // checks below on the respawn frame, while the ball is still growing; the 60-frame
            // bound ends the loop if no death comes.
            for (int i = 0; i < 60 && !log.Contains("death"); i++) log += Game.Output(() => host.Frames(1));
            Assert.Contains("death", log);
            Assert.Contains("sound event:/Player/Death", log);
            Assert.Equal(new Vector3(-6, 0), Game.Ball);
            Assert.True(Level.PlayerTransform.localScale.x < 1);
            Assert.NotNull(Object.FindObjectsOfType<ParticleSystem>().FirstOrDefault(p => p.name == "DeathEffect(Clone)"));
            var shake = new List<float>();
            // The camera's y is sampled for 10 frames; any non-zero value shows the death shake
            // moved it.
            for (int i = 0; i < 10; i++)
            {
                host.Frames(1);
                shake.Add(Camera.main.transform.position.y);
            }
            Assert.Contains(shake, y => y != 0);
            host.Frames(30);
            Assert.Equal(Vector3.one, Level.PlayerTransform.localScale);
            Assert.True(Game.Ball.y < -0.5f);

            Game.Find<KillerSpikes>().transform.position = Level.CurrentLevel.transform.position;
            Level.Player.Die();
            Assert.Contains("death", Game.Output(() => host.Frames(60)));
        }

        [Fact]
        public void DeathResetsLerpersWithResetOnDeathAndTheSurvivalClock()
        {
            var host = Game.Room(2);
            // The lift climbs above local y 1 within 50 frames and is back below 0.1 a single
            // frame after Die, so the reset follows death at once.
            var lift = Game.Find<LocalBetweenTwoPointLerper>();
            host.Frames(50);
            Assert.True(lift.transform.localPosition.y > 1);
            Level.Player.Die();
            host.Frames(1);
            Assert.True(lift.transform.localPosition.y < 0.1f);

            host = Game.Room(11);
            var clock = Game.Find<SurvivalClock>();
            host.Frames(120);
            // The clock reads "27" after 120 frames, and one frame after Die it reads 29 or 30,
            // the range accepting either value right after the reset.
            Assert.Equal("27", clock.clockText.text);
            Level.Player.Die();
            host.Frames(1);
            Assert.InRange(int.Parse(clock.clockText.text), 29, 30);
        }

        [Fact]
        public void GoalSavesTheRoomStopsTheBallFadesInAndOpensTheNextRoom()
        {
            var host = Game.Room(1);
            host.Run("hold right");
            // Frames run with right held until the output contains "goal"; the loop has no other
            // exit, so room 1 must be cleared by holding right alone.
            string log = "";
            while (!log.Contains("goal")) log += Game.Output(() => host.Frames(1));
            Assert.Contains("room 1 cleared", log);
            Assert.Contains("sound event:/Goal/Reached", log);
            Assert.True(Saving.GetRoomClearedState(1));
            var canvas = Game.Find<GoalReachedCanvas>();
            Assert.True(canvas.backGround.enabled);
            Vector3 stopped = Game.Ball;
            // Escape is pressed twice a frame apart, which the pause test shows opens and then
            // closes the menu; after 15 frames the ball must still rest where it stopped, with the
            // background half faded in (alpha 0.3 to 0.7).
            host.Run("press escape");
            host.Frames(1);
            host.Run("press escape");
            host.Frames(15);
            Assert.Equal(stopped, Game.Ball);
            Assert.InRange(canvas.backGround.color.a, 0.3f, 0.7f);
            // Twenty more frames finish the move into the next room, scene 2.
            host.Frames(20);
            Assert.Equal(2, Game.Scene);
        }

        [Fact]
        public void HugeGoalOfTheLastRoomClearsTheGameAndGoesBackToRoomOne()
        {
            // The last room's huge goal is reached from x 22 by holding right; within 120 frames
            // its three sounds play, GameClearedOnce is saved and play returns to scene 1.
            var host = Game.Room(Constants.LevelAmount);
            Game.PutBall(22, -1);
            host.Run("hold right");
            string log = Game.Output(() => host.Frames(120));
            Assert.Contains("sound event:/Goal/HugeImpact", log);
            Assert.Contains("sound event:/Goal/BuildUp", log);
            Assert.Contains("sound event:/Goal/HeartExplosion", log);
            Assert.True(Saving.SessionSaveData.GameClearedOnce);
            Assert.Equal(1, Game.Scene);
        }

        [Fact]
        public void EscapePausesAndShowsARoomMenuWhoseButtonsOpenRooms()
        {
            // Room 2 is marked cleared in the save so its button can be told apart from an
            // uncleared one.
            var host = Game.Room(1, save => save.clearedRooms.Add(2));
            host.Run("press escape");
            host.Frames(1);
            Assert.Equal(0, Time.timeScale);
            var buttons = Object.FindObjectsOfType<SceneChangingButton>();
            Assert.Equal(Constants.LevelAmount, buttons.Length);
            // Buttons count from 0 while rooms start at 1: buttons[1] is room 2, the cleared one
            // with its rainbow shown, and buttons[2] is room 3, labelled "3" with room 3's
            // screenshot.
            Assert.True(buttons[1].rainbowImage.enabled);
            Assert.False(buttons[2].rainbowImage.enabled);
            Assert.Equal("3", buttons[2].LevelNumber.text);
            Assert.Equal(PrefabReferences.GetLevelScreenShot(3), buttons[2].levelScreenShot.sprite);
            Vector3 ball = Game.Ball;
            host.Frames(30);
            Assert.Equal(ball, Game.Ball);

            // A second escape resumes time and removes the buttons; a third reopens the menu so
            // Room 3 can be clicked, which plays the click sound and loads scene 3 on the next
            // frame.
            host.Run("press escape");
            host.Frames(1);
            Assert.Equal(1, Time.timeScale);
            Assert.Empty(Object.FindObjectsOfType<SceneChangingButton>());

            host.Run("press escape");
            host.Frames(1);
            Assert.Contains("sound event:/UI/Click", Game.Output(() => host.Run("click Room 3")));
            host.Frames(1);
            Assert.Equal(3, Game.Scene);
        }

        [Fact]
        public void VolumeSlidersShowTheSavedVolumesAndSetTheVcas()
        {
            var host = Game.Room(1, save => { save.SFXVolume = 0.3f; save.MusicVolume = 0.6f; });
            host.Run("press escape");
            host.Frames(2);
            // Two frames after escape the sliders show the saved volumes, 0.3 and 0.6.
            Assert.Equal(0.3f, Game.Find<Slider>("SFXSlider").value);
            Assert.Equal(0.6f, Game.Find<Slider>("MusicSlider").value);

            // No frame runs between the slide and the checks, so the music VCA volume and the
            // MusicVolume entry in save.json must already be 0.25 when Run returns.
            host.Run("slide MusicSlider 0.25");
            FMODUnity.RuntimeManager.GetVCA(Constants.MusicVCAPath).getVolume(out float volume);
            Assert.Equal(0.25f, volume);
            Assert.Contains("\"MusicVolume\":0.25", File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json")));
        }

        [Fact]
        public void FancyModeButtonSwitchesToTheFancyPlayerOnceTheGameIsCleared()
        {
            var host = Game.Room(1, save => save.GameClearedOnce = true);
            host.Run("press escape");
            host.Frames(1);
            // The FancyMode choice reaches save.json at once, and after r reloads the room the
            // spawned player is an instance of the FancyPlayer prefab.
            host.Run("click FancyMode");
            Assert.Contains("\"FancyModeEnabled\":true", File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json")));
            host.Run("press r");
            host.Frames(1);
            Assert.Equal("FancyPlayer(Clone)", Level.Player.name);
        }

        [Fact]
        public void MovingPartsMoveOnWorldTimeAndStandStillWhilePaused()
        {
            var rooms = new Dictionary<int, string[]>
            {
                { 2, new[] { "Lift", "LocalLift" } },
                { 3, new[] { "TeleportingLift", "LocalTeleportingLift", "ResettingLift" } },
                { 4, new[] { "RoutePlatform", "PatrollingPlatform", "OrbitingPlatform" } }
            };
            foreach (var room in rooms)
            {
                var host = Game.Room(room.Key);
                var parts = room.Value.Select(name => Game.Find<Transform>(name)).ToList();
                var before = parts.Select(p => p.position).ToList();
                // Over 130 frames every part must leave its starting position, Zip pairing each
                // transform with where it began, and room 3 must log a lift reset.
                string log = Game.Output(() => host.Frames(130));
                Assert.All(parts.Zip(before), pair => Assert.NotEqual(pair.Second, pair.First.position));
                if (room.Key == 3) Assert.Contains("lift reset", log);

                // After escape and two frames for the pause to take hold, positions are sampled
                // again and must stay unchanged for 30 frames.
                host.Run("press escape");
                host.Frames(2);
                before = parts.Select(p => p.position).ToList();
                host.Frames(30);
                Assert.Equal(before, parts.Select(p => p.position));
            }
        }

        [Fact]
        public void ShootersFireProjectilesThatFlyStraightAndRemoveThemselves()
        {
            var host = Game.Room(5);
            Game.HoldBall();
            // With the ball held still, after 110 frames exactly one projectile sits at x 4
            // (Single fails on none or several); 15 frames later it is 1 unit lower, to 2 decimal
            // places.
            host.Frames(110);
            var shot = Object.FindObjectsOfType<SimpleLinearProjectile>().Single(p => p.transform.position.x == 4);
            float y = shot.transform.position.y;
            host.Frames(15);
            Assert.Equal(y - 1, shot.transform.position.y, 2);
            host.Frames(150);
            Assert.True(shot == null);

            int count = Object.FindObjectsOfType<SimpleLinearProjectile>().Count(p => p.transform.position.x == 14);
            // PlayerJumped alone, with no frame run, adds one projectile at x 14, so that shooter
            // fires on the jump event itself.
            Level.CurrentLevel.PlayerJumped();
            Assert.Equal(count + 1, Object.FindObjectsOfType<SimpleLinearProjectile>().Count(p => p.transform.position.x == 14));

            // ShootBullet places a projectile at the given point, (1, 2), turned so its right axis
            // points along the given direction, here (-1, 0).
            ActorStatics.ShootBullet(Game.Find<KillerBallShooter>().projectile, new Vector2(1, 2), Vector2.left);
            var bullet = Object.FindObjectsOfType<SimpleLinearProjectile>().Last();
            Assert.Equal(new Vector3(1, 2), bullet.transform.position);
            Assert.Equal(new Vector3(-1, 0), bullet.transform.right);
        }

        [Fact]
        public void StarRainDropsPooledStarsMoreOftenOverTimeAndStopsAtTheGoal()
        {
            var host = Game.Room(6);
            Game.HoldBall();
            var spawns = new int[4];
            var active = new HashSet<RainingStarMovement>();
            int most = 0;
            // The 1200 frames split into four windows of 300; frame / 300 picks the window, so
            // frame 650 counts into spawns[2].
            for (int frame = 0; frame < 1200; frame++)
            {
                string log = Game.Output(() => host.Frames(1));
                // In every frame no exception may be logged, no star may sit below -4.7 (-4.5 with
                // 0.2 slack), and at most 8 may be active.
                Assert.DoesNotContain("exception", log);
                var now = Object.FindObjectsOfType<RainingStarMovement>();
                // Stars are pooled, so a spawn is any star active now that was not active in the
                // previous frame; a reused star therefore counts again.
                spawns[frame / 300] += now.Count(star => !active.Contains(star));
                Assert.All(now, star => Assert.True(star.transform.position.y >= -4.5f - 0.2f));
                Assert.InRange(now.Length, 0, 8);
                most = System.Math.Max(most, now.Length);
                active = new HashSet<RainingStarMovement>(now);
            }
            // The last window must spawn more than the first, the first must spawn some, and the
            // active count must reach 8 at least once.
            Assert.True(spawns[3] > spawns[0] && spawns[0] > 0);
            Assert.Equal(8, most);

            var dropper = Game.Find<StartDropper>();
            Level.CurrentLevel.PlayerReachedGoal();
            Assert.False(dropper.enabled);
        }

        [Fact]
        public void GravityFlipperSwapsGravityInsideItsBoxAndZeroGRoomSetsItOnce()
        {
            var host = Game.Room(7);
            var flipper = Game.Find<GravityFlipper>();
            // Inside the flipper's box one frame is enough for the player's gravity to become the
            // flipper's own instance, and the ball then rises; back at x -6 the original gravity
            // returns.
            Game.PutBall(8, 0);
            host.Frames(1);
            Assert.Same(flipper.gravity, Level.Player.jumpParameters.Gravity);
            float y = Game.Ball.y;
            host.Frames(30);
            Assert.True(Game.Ball.y > y);
            Game.PutBall(-6, 0);
            host.Frames(1);
            Assert.Same(Level.Player.jumpParameters.OriginalGravity, Level.Player.jumpParameters.Gravity);

            host = Game.Room(8);
            var zeroG = Game.Find<ZeroGRoom>();
            // The zero-G room swaps gravity once and disables itself, so leaving its area keeps
            // the swapped gravity.
            Game.PutBall(12, 0);
            host.Frames(1);
            Assert.Same(zeroG.gravity, Level.Player.jumpParameters.Gravity);
            Assert.False(zeroG.enabled);
            Game.PutBall(-6, 0);
            host.Frames(1);
            Assert.Same(zeroG.gravity, Level.Player.jumpParameters.Gravity);
        }

        [Fact]
        public void FlippingSpikesAndInvisibleWallReactToJumps()
        {
            var host = Game.Room(9);
            Game.HoldBall();
            var spikes = Game.Find<FlippingSpikes>();
            var wall = Game.Find<SpriteRenderer>("InvisibleWall");

            // Eight frames after a jump the spikes are mid-move with the hit box off and the
            // invisible wall visible (alpha over 0.2); 25 frames on they rest at -4.75, still
            // harmless, with the wall fully hidden.
            Level.CurrentLevel.PlayerJumped();
            host.Frames(8);
            Assert.InRange(spikes.transform.position.y, -4.7f, -3.8f);
            Assert.False(spikes.hitBox.enabled);
            Assert.True(wall.color.a > 0.2f);
            host.Frames(25);
            Assert.Equal(-4.75f, spikes.transform.position.y, 3);
            Assert.False(spikes.hitBox.enabled);
            Assert.Equal(0, wall.color.a);

            // A second jump takes them back up to -3.75; the hit box stays off during the move and
            // comes on only once they arrive, so each jump swaps them between heights one unit
            // apart.
            Level.CurrentLevel.PlayerJumped();
            host.Frames(8);
            Assert.False(spikes.hitBox.enabled);
            host.Frames(20);
            Assert.Equal(-3.75f, spikes.transform.position.y, 3);
            Assert.True(spikes.hitBox.enabled);
        }

        [Fact]
        public void RoomDressingColoursFadesCountsDownTurnsAndKeepsDesktopText()
        {
            var host = Game.Room(11);
            // Room 11's colour scheme paints the floor with the wall colour, the spikes with the
            // danger colour and the one-way platform with the background colour.
            LevelColorScheme scheme = PrefabReferences.GetLevelColor(11);
            Assert.Equal(scheme.wallColor, Game.Find<SpriteRenderer>("Floor").color);
            Assert.Equal(scheme.dangerColor, Game.Find<SpriteRenderer>("Spikes").color);
            Assert.Equal(scheme.backGroundColour, Game.Find<SpriteRenderer>("OneWayPlatform").color);

            var hint = Game.Find<FadeInFadeOutText>().text;
            var clock = Game.Find<SurvivalClock>();
            var spinner = Game.Find<UiIdleRotation>().transform;
            var shadowScales = new HashSet<float>();
            var alphas = new List<float>();
            for (int i = 0; i < 150; i++)
            {
                host.Frames(1);
                alphas.Add(hint.alpha);
                shadowScales.Add(clock.shadow.transform.localScale.x);
            }
            // The hint fades past the midrange up to full alpha and back to 0 by the last frame;
            // the clock shadow takes more than 10 distinct scales, and the spinner has turned to
            // between 200° and 300°.
            Assert.Contains(alphas, a => a > 0.3f && a < 0.7f);
            Assert.Equal(1, alphas.Max());
            Assert.Equal(0, alphas.Last());
            Assert.Equal("27", clock.clockText.text);
            Assert.True(shadowScales.Count > 10);
            Assert.InRange(spinner.localRotation.eulerAngles.z, 200, 300);
            Assert.Equal("DesktopHint", Game.Find<PlatformDependentText>().name);
            Assert.Single(Object.FindObjectsOfType<PlatformDependentText>());
        }

        [Fact]
        public void GroundQueriesReportTheGroundMet()
        {
            Game.Room(1);
            Assert.Equal(8, ActorStatics.GetGroundHeight(0), 3);
            Assert.Equal(0, ActorStatics.GetGroundHeight(50));

            // The floor under the origin is at y -4: a 10-unit downward sample reaches it and
            // reports (0, -4) with an upward normal, while a 1-unit sample stops at y -1, reports
            // no hit and still gives Vector2.up.
            GroundSamplePoint hit = ActorStatics.GetGroundSamplePoint(new Vector2(0, 0), new Vector2(0, -10));
            Assert.True(hit.HitSomething);
            Assert.Equal(new Vector2(0, -4), hit.GroundPoint);
            Assert.Equal(Vector2.up, hit.GroundNormal);
            hit = ActorStatics.GetGroundSamplePoint(new Vector2(0, 0), new Vector2(0, -1), new Vector2(2, -3.5f));
            Assert.Equal(new Vector2(2, -4), hit.GroundPoint);
            hit = ActorStatics.GetGroundSamplePoint(new Vector2(0, 0), new Vector2(0, -1));
            Assert.False(hit.HitSomething);
            Assert.Equal(Vector2.up, hit.GroundNormal);
        }

        [Fact]
        public void DebugKeysReloadAndOpenScenesAndTheScreenShotCameraCaptures()
        {
            var host = Game.Room(3);
            // r reloads the current room, logging "scene 3 loaded"; 2 then moves to scene 1.
            Assert.Contains("scene 3 loaded", Game.Output(() => { host.Run("press r"); host.Frames(1); }));
            host.Run("press 2");
            host.Frames(1);
            Assert.Equal(1, Game.Scene);
            // 1 loads scene 0, which within two frames forwards to scene 1, the room most recently
            // opened and therefore saved.
            Assert.Contains("scene 0 loaded", Game.Output(() => { host.Run("press 1"); host.Frames(2); }));
            Assert.Equal(1, Game.Scene);

            // dataPath is pointed into the test's temporary folder, so the screenshot written
            // below lands there.
            Application.dataPath = Path.Combine(Application.persistentDataPath, "Data");
            host.Frames(25);
            var camera = Camera.main;
            Vector3 start = camera.transform.position;
            // o enters a screenshot mode that removes the canvas and the player and freezes time,
            // yet holding right and z for 30 frames pans the camera 1.5 to the right and brings
            // its orthographic size to 4.
            host.Run("press o");
            host.Frames(1);
            Assert.Null(Object.FindObjectOfType<Canvas>());
            Assert.Null(Object.FindObjectOfType<BouncingPlayer>());
            Assert.Equal(0, Time.timeScale);
            host.Run("hold right");
            host.Run("hold z");
            host.Frames(30);
            Assert.Equal(start.x + 1.5f, camera.transform.position.x, 2);
            Assert.Equal(4, camera.orthographicSize, 2);
            // p writes a PNG named for room 1 under ScreenShots, and a second o restores the
            // canvas, the player and normal time.
            host.Run("press p");
            host.Frames(1);
            Assert.True(File.Exists(Path.Combine(Application.dataPath, "ScreenShots", "Level_1_ScreenShot.png")));
            host.Run("press o");
            host.Frames(1);
            Assert.NotNull(Object.FindObjectOfType<Canvas>());
            Assert.NotNull(Object.FindObjectOfType<BouncingPlayer>());
            Assert.Equal(1, Time.timeScale);
        }
    }
}
