/*
 * Builds every scene in code. Register binds build index 0 to BuildTitle and each room index to a
 * BuildRoom call. BuildTitle only fills a PrefabReferences object with impact effects, colour
 * schemes, sound event paths, music choices and a fancy player prefab. BuildRoom lays out the
 * frame that every room shares: the level with its own player, a camera rig, walls, spikes, a
 * canvas with the menu and goal canvas, and a goal. It then calls BuildParts to add the pieces
 * chosen by the room number. Small helpers keep the set-ups short, and several objects are turned
 * into prefabs with AsPrefab once their children are attached.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Transformation;

namespace Bounce
{
    /// <summary>
    /// The title and the rooms, built in code as the editor would set them up: build index 0 is
    /// the title, 1..Constants.LevelAmount the rooms.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.RegisterScene(0, BuildTitle);
            for (int i = 1; i <= Constants.LevelAmount; i++)
            {
                // A for loop has a single variable shared across iterations, so each lambda needs
                // its own copy; without it, every room would be built with the final value
                // LevelAmount + 1.
                int room = i;
                SceneManager.RegisterScene(room, () => BuildRoom(room));
            }
        }

        /// <summary>
        /// A straight ramp from 0 to 1, used for every easing here that does not need its own
        /// shape.
        /// </summary>
        public static AnimationCurve Linear()
        {
            return new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        }

        /// <summary>
        /// The position is local: with a parent it is relative to that parent, otherwise it is a
        /// world position.
        /// </summary>
        static GameObject Make(string name, Vector3 position, Transform parent = null)
        {
            var gameObject = new GameObject(name);
            if (parent != null) gameObject.transform.parent = parent;
            gameObject.transform.localPosition = position;
            return gameObject;
        }

        /// <summary>
        /// UI objects get a RectTransform and a parent but keep their default position.
        /// </summary>
        static GameObject Ui(string name, Transform parent)
        {
            var gameObject = new GameObject(name, typeof(RectTransform));
            gameObject.transform.parent = parent;
            return gameObject;
        }

        /// <summary>A solid box with a sprite; a sprite red near 1 is a wall, near 0 a danger.</summary>
        static GameObject Box(string name, Vector3 position, Vector2 size, string layer, float red = 1, Transform parent = null)
        {
            var box = Make(name, position, parent);
            box.layer = LayerMask.NameToLayer(layer);
            box.AddComponent<BoxCollider2D>().size = size;
            // Green and blue stay at 0.5; for example, red 0 gives the danger colour (0, 0.5, 0.5)
            // used for spikes and projectiles, and red 0.5 marks the lifts.
            box.AddComponent<SpriteRenderer>().color = new Color(red, 0.5f, 0.5f);
            return box;
        }

        /// <summary>
        /// Adds a bouncing surface with the bounce values every floor shares; with no effects
        /// given, params passes an empty array as bounceEffects.
        /// </summary>
        static BasicReflectiveWall Floor(GameObject box, SurfaceType type = SurfaceType.White_Basic, params BounceEffect[] effects)
        {
            var wall = box.AddComponent<BasicReflectiveWall>();
            wall.minBounceStrenght = 10;
            wall.bounceMultiplier = 1;
            wall.sideBouncePower = 5;
            wall.type = type;
            wall.bounceEffects = effects;
            return wall;
        }

        static ParticleSystem Particles(string name, Transform parent)
        {
            return Make(name, Vector3.zero, parent).AddComponent<ParticleSystem>();
        }

        /// <summary>
        /// An impact effect is a half-second particle system plus a destroyer component, returned
        /// as a prefab.
        /// </summary>
        static GameObject Effect(string name)
        {
            var effect = new GameObject(name);
            effect.AddComponent<ParticleSystem>().main.duration = 0.5f;
            effect.AddComponent<TestParticleEffectDestroyer>();
            return effect.AsPrefab();
        }

        static ScreenShakeInfo Shake(int amount, float intensity)
        {
            // Speed is fixed at 20 and eases linearly, while intensity eases from 1 down to 0, so
            // the shake dies out over its run.
            return new ScreenShakeInfo { amount = amount, intensity = intensity, speed = 20, speedEasing = Linear(), intensityEasing = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0)) };
        }

        static EasingStats Fade(Vector3 from, Vector3 to)
        {
            // Every fade lasts 0.5 and eases linearly between the two vectors.
            return new EasingStats { lenght = 0.5f, easing = Linear(), startValue = from, endValue = to };
        }

        static TextMeshPro Text(string name, Vector3 position, string text, Transform parent = null)
        {
            var textMesh = Make(name, position, parent).AddComponent<TextMeshPro>();
            textMesh.text = text;
            return textMesh;
        }

        static void SetSerializedField(object target, string field, object value)
        {
            // Sets a non-public instance field by reflection. GetField returns null for a missing
            // name, which makes the SetValue call throw, and a value of the wrong type makes
            // SetValue throw too.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        static void BuildTitle()
        {
            var references = new GameObject("PrefabReferences").AddComponent<PrefabReferences>();
            references.whiteBasicSurfaceParticleEffect = Effect("WhiteImpact");
            references.disappearingSurfaceParticleEffect = Effect("DisappearingImpact");
            references.smallDisappearingSurfaceParticleEffect = Effect("SmallDisappearingImpact");
            references.gravityFlippedParticleSystem = Effect("FlippedImpact");
            references.zeroGSmallDisappearingReference = Effect("ZeroGImpact");
            // Screenshot sprites are named for levels 1..LevelAmount, while colour schemes are
            // indexed 0..LevelAmount-1.
            references.levelScreenShots = Enumerable.Range(1, Constants.LevelAmount).Select(i => new Sprite { name = "Level_" + i + "_ScreenShot" }).ToArray();
            references.levelSchemes = Enumerable.Range(0, Constants.LevelAmount).Select(i => new LevelColorScheme
            {
                backGroundColour = new Color(0.1f, 0.1f, 0.2f + i / 100f),
                liftColour = new Color(0.3f, 0.8f, 0.3f),
                wallColor = new Color(0.9f, 0.9f, 1 - i / 100f),
                dangerColor = new Color(1, 0.2f, 0.2f)
            }).ToArray();
            references.defaultColorScheme = new LevelColorScheme { backGroundColour = Color.black, liftColour = Color.white, wallColor = Color.white, dangerColor = Color.red };
            references.DefaultWallBounceSFX = "event:/Walls/Bounce";
            references.MobileWallBounceSFX = "event:/Walls/MobileBounce";
            references.DisappearingWallBOunceSFX = "event:/Walls/Disappearing";
            references.DefaultUIClickSound = "event:/UI/Click";
            references.fancyPlayerPrefab = Player("FancyPlayer");
            // Only the first and last levels name a music track: track 0 for level 1 and track 1
            // for the last level.
            references.levelMusics = new[] { new LevelMusic { level = 1, music = 0 }, new LevelMusic { level = Constants.LevelAmount, music = 1 } };
            references.dynamicWallSoundEasing = new DynamicSoundSettings { minPitch = 0.8f, maxPitch = 1.6f, easing = Linear() };
        }

        /// <summary>The ball: side and top points on a circle of radius 0.5, bottom points under it.</summary>
        static GameObject Player(string name)
        {
            var player = new GameObject(name);
            var bouncing = player.AddComponent<BouncingPlayer>();
            // The angles 0..180 in steps of 45 put points around the top half of a circle of
            // radius 0.5; for example, 45° gives (0.354, 0.354).
            bouncing.boundaryPoints = new[] { 0, 45, 90, 135, 180 }.Select(a => Make("Boundary", new Vector3(Mathf.Cos(a * Mathf.Deg2Rad), Mathf.Sin(a * Mathf.Deg2Rad)) * 0.5f, player.transform).transform).ToArray();
            // The angles 225, 270 and 315 give the lower points; 270° gives (0, -0.5), straight
            // below the centre.
            bouncing.bottomBoundaryPoints = new[] { 225, 270, 315 }.Select(a => Make("Bottom", new Vector3(Mathf.Cos(a * Mathf.Deg2Rad), Mathf.Sin(a * Mathf.Deg2Rad)) * 0.5f, player.transform).transform).ToArray();
            bouncing.boundaryOffSets = new Vector2[0];
            bouncing.bottomBoundaryOffSets = new Vector2[0];
            bouncing.skindepthMultiplier = 1.05f;
            bouncing.playerTransform = player.transform;
            var gravity = ScriptableObject.CreateInstance<BasicGravity>();
            // Gravity pulls down at 20, and BasicGravity.ClampVelocity caps speed at ±10 on x and
            // ±20 on y.
            gravity.acceleration = new Vector2(0, -20);
            gravity.maxSpeed = new Vector2(10, 20);
            bouncing.jumpParameters = new VerletJump
            {
                OriginalGravity = gravity,
                maxStrafeSpeed = new Vector2(6, 0),
                xVelocityStrafeAcceleration = 20,
                underMaxStrafeSpeedLimit = 2,
                underMaxStrafeSpeedAccelerationMultiplier = 2,
                neutralInputAcceleration = 10,
                playerDeltaTimeMultiplier = 1
            };
            // The trail sits on the player object itself, while the spawn particles go on a child
            // object.
            bouncing.playerEffects = new PlayerEffects
            {
                deathParticleEffect = Effect("DeathEffect"),
                playerTrail = player.AddComponent<TrailRenderer>(),
                minSize = Vector3.one * 0.1f,
                originalSize = Vector3.one,
                spawningEasing = Linear(),
                spawningLenght = 0.3f,
                spawningParticleSystem = Particles("SpawnParticles", player.transform),
                deathSoundEvent = "event:/Player/Death"
            };
            bouncing.playerDeathShake = Shake(4, 0.5f);
            // AsPrefab comes last, after all the boundary children and components are attached.
            return player.AsPrefab();
        }

        /// <summary>
        /// A room spans x -10..30 and y -4..7; the ball starts at the Level, left of the goal, with
        /// spikes behind it. Room 1 is cleared by holding right.
        /// </summary>
        static void BuildRoom(int room)
        {
            // The Level sits at (-6, 0), between the spikes at x -8.5 and the goal at x 26.
            var level = Make("Level", new Vector3(-6, 0)).AddComponent<Level>();
            level.levelNumber = room;
            // Each room builds its own Player prefab instead of sharing the fancy one from the
            // title.
            level.playerGameObject = Player("Player");

            var cameraRig = Make("PlatformerCamera", Vector3.zero).AddComponent<PlatformerCamera>();
            // The camera is a child of the rig, so moving the rig moves the camera; the z offset
            // of -10 keeps it in front of sprites at z 0.
            var camera = Make("Main Camera", Vector3.zero, cameraRig.transform);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            // The limit points sit one unit outside the room, at x -11..31 and y 8..-5, which
            // takes in the walls around it.
            cameraRig.worldTopLeftLimitPoint = Make("TopLeftLimit", new Vector3(-11, 8)).transform;
            cameraRig.worldBottomRightLimitPoint = Make("BottomRightLimit", new Vector3(31, -5)).transform;
            cameraRig.SmoothDampTime = 0.2f;
            cameraRig.offSet = new Vector3(0, 0, -10);
            level.levelCamera = cameraRig;

            // The floor is centred on x 10 and is 40 wide, so it covers x -10..30, and its top
            // edge is at y -4.
            Floor(Box("Floor", new Vector3(10, -4.5f), new Vector2(40, 1), "Ground"));
            foreach (float x in new[] { -10.5f, 30.5f })
            {
                // Each side is 1 wide and 12 tall and is centred at y 1.5, so it covers y
                // -4.5..7.5; the inner faces are at x -10 and x 30.
                var side = Box("Side", new Vector3(x, 1.5f), new Vector2(1, 12), "Ground").AddComponent<VerticalBounceWall>();
                side.bounceSpeed = 4;
            }
            // At 42 wide the ceiling covers x -11..31, over both side walls; its bottom edge is at
            // y 7.
            Box("Ceiling", new Vector3(10, 7.5f), new Vector2(42, 1), "Ground").AddComponent<CeilingWall>().scaler = new Vector2(1, 0.5f);
            // Red 0 marks this box as a danger. At 2 by 0.5 centred on (-8.5, -3.75) it lies on
            // the floor between x -9.5 and -7.5, behind the ball's start.
            Box("Spikes", new Vector3(-8.5f, -3.75f), new Vector2(2, 0.5f), "Ground", 0).AddComponent<KillerSpikes>();

            var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            BuildMenu(canvas.transform);
            // The last room gets the final-goal canvas and every other room the plain one; either
            // way it is set up through the GoalReachedCanvas fields.
            var goalCanvas = Ui("GoalCanvas", canvas.transform).AddComponent(room == Constants.LevelAmount ? typeof(FinalGoalRechedCanvas) : typeof(GoalReachedCanvas)) as GoalReachedCanvas;
            goalCanvas.backGround = goalCanvas.gameObject.AddComponent<Image>();
            // The background image starts disabled and fully transparent (alpha 0).
            goalCanvas.backGround.enabled = false;
            goalCanvas.backGround.color = new Color(1, 1, 1, 0);
            goalCanvas.goalReachedTransitionLenght = 0.5f;
            goalCanvas.easing = Linear();

            // Both goals rest on the floor: the huge goal has its centre at y -2 and radius 2, and
            // the normal goal has its centre at y -3 and radius 1, so each bottom edge is at y -4.
            if (room == Constants.LevelAmount) HugeGoal(level);
            else Goal(level);
            var reached = Make("PlayerReachedGoalEvent", Vector3.zero).AddComponent<PlayerReachedGoalEvent>();
            reached.playerReachedGoal = new UnityEvent();
            // The lambda captures the room parameter, so the log names the room being built.
            reached.playerReachedGoal.AddListener(() => Debug.Log("room " + room + " cleared"));

            Make("DebugControls", Vector3.zero).AddComponent<DebugControls>();
            Make("ScreenShotCamera", Vector3.zero).AddComponent<ScreenShotCamera>();
            Make("AddAndCalibrateComponent", Vector3.zero).AddComponent<AddAndCalibrateComponent>();
            // The background is placed at z 5, behind the sprites at z 0 and farther from the
            // camera at z -10.
            Make("Background", new Vector3(10, 1, 5)).AddComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
            // BuildParts runs last because room 10 needs the camera rig and room 11 needs the
            // canvas, and both are created above.
            BuildParts(room, level, cameraRig, canvas.transform);
        }

        static void BuildMenu(Transform canvas)
        {
            // The level button is built with Number, Rainbow and ScreenShot children and turned
            // into a prefab, which Menu receives as buttonPrefab.
            var buttonPrefab = new GameObject("LevelButton", typeof(RectTransform), typeof(Button));
            var button = buttonPrefab.AddComponent<SceneChangingButton>();
            button.LevelNumber = Ui("Number", buttonPrefab.transform).AddComponent<TextMeshProUGUI>();
            button.rainbowImage = Ui("Rainbow", buttonPrefab.transform).AddComponent<Image>();
            button.levelScreenShot = Ui("ScreenShot", buttonPrefab.transform).AddComponent<Image>();
            button.impactEvent = "event:/UI/Click";
            buttonPrefab.AsPrefab();

            var menu = Ui("Menu", canvas).AddComponent<Menu>();
            menu.buttonPrefab = buttonPrefab;
            menu.panel = Ui("Panel", menu.transform);
            foreach (var type in new[] { SoundSliderType.SFX, SoundSliderType.Music })
            {
                // An enum's ToString gives its name, so the sliders are called "SFXSlider" and
                // "MusicSlider"; these are the names that Host's slide command looks for.
                var slider = Ui(type + "Slider", menu.panel.transform);
                slider.AddComponent<Slider>();
                slider.AddComponent<VolumeSlider>().type = type;
            }
            var fancyMode = Ui("FancyMode", menu.panel.transform).AddComponent<Button>();
            // The FancyMode button is named so that Host's click command can find it by name.
            fancyMode.onClick.AddListener(menu.ToggleFancyMode);
        }

        /// <summary>A round goal on the Ground layer with its collider, particles and graphics.</summary>
        static GameObject GoalObject(string name, Vector3 position, float radius)
        {
            var goalObject = Make(name, position);
            goalObject.layer = LayerMask.NameToLayer("Ground");
            goalObject.AddComponent<CircleCollider2D>().radius = radius;
            goalObject.AddComponent<ParticleSystem>();
            // Graphics is created as the first child, which is why Goal and HugeGoal fetch it with
            // GetChild(0).
            Make("Graphics", Vector3.zero, goalObject.transform);
            return goalObject;
        }

        static void Goal(Level level)
        {
            var goal = GoalObject("Goal", new Vector3(26, -3), 1).AddComponent<Goal>();
            goal.currentLevel = level;
            // The collider and particle system are the components that GoalObject added to this
            // same object.
            goal.goalCollider = goal.GetComponent<CircleCollider2D>();
            goal.system = goal.GetComponent<ParticleSystem>();
            goal.graphics = goal.transform.GetChild(0);
            // On a goal the graphics scale fades from 1 to 2 over 0.5.
            goal.goalReachedFade = Fade(Vector3.one, Vector3.one * 2);
            goal.impactEvent = "event:/Goal/Reached";
            goal.shakeInfo = Shake(3, 0.3f);
        }

        static void HugeGoal(Level level)
        {
            var goal = GoalObject("HugeGoal", new Vector3(26, -2), 2).AddComponent<HugeGoal>();
            goal.currentLevel = level;
            goal.goalCollider = goal.GetComponent<CircleCollider2D>();
            goal.system = goal.GetComponent<ParticleSystem>();
            goal.graphics = goal.transform.GetChild(0);
            // The heart is added after Graphics, so Graphics stays at child index 0.
            goal.heartTransform = Make("Heart", Vector3.zero, goal.transform).transform;
            goal.heartParticle = Particles("HeartParticles", goal.heartTransform);
            // The huge goal's graphics grow from 1 to 3, while the heart grows from nothing to 4.
            goal.goalReachedFade = Fade(Vector3.one, Vector3.one * 3);
            goal.heartGoalReachedFade = Fade(Vector3.zero, Vector3.one * 4);
            goal.heartEffectDelay = 0.3f;
            goal.heartShakeDelay = 0.5f;
            goal.impactScreenShake = Shake(3, 0.3f);
            goal.heartExplosionInfo = Shake(6, 1);
            goal.impactSound = "event:/Goal/HugeImpact";
            goal.heartExplosionSound = "event:/Goal/HeartExplosion";
            goal.buildUpSoundEffect = "event:/Goal/BuildUp";
        }

        /// <summary>The moving parts and hazards, spread over rooms 2 to 11 by the room's number.</summary>
        static void BuildParts(int room, Level level, PlatformerCamera cameraRig, Transform canvas)
        {
            // Only rooms 2 to 11 have a case; room 1 and any other number fall through and get no
            // extra pieces.
            switch (room)
            {
                case 2:
                    var lift = Box("Lift", new Vector3(0, 0), new Vector2(3, 0.5f), "Ground", 0.5f);
                    Floor(lift);
                    // This lift moves between its start at (0, 0) and the target at (4, 0) in
                    // world space.
                    var between = lift.AddComponent<BetweenTwoPointLerper>();
                    between.targetTransform = Make("LiftTarget", new Vector3(4, 0)).transform;
                    between.movementCurve = Linear();
                    between.movementLength = 2;
                    var anchor = Make("Anchor", new Vector3(12, 1));
                    // This lift is a child of the anchor at (12, 1), and so is its target at local
                    // (0, 3), which is world (12, 4). ResetOnDeath is set only on this lift.
                    var localLift = Box("LocalLift", Vector3.zero, new Vector2(3, 0.5f), "Ground", 0.5f, anchor.transform);
                    Floor(localLift);
                    var local = localLift.AddComponent<LocalBetweenTwoPointLerper>();
                    local.targetTransform = Make("LocalLiftTarget", new Vector3(0, 3), anchor.transform).transform;
                    local.movementCurve = Linear();
                    local.movementLength = 2;
                    local.ResetOnDeath = true;
                    break;
                case 3:
                    // Floor returns the wall component, so .gameObject is needed to add the lerper
                    // to the same box.
                    var teleporting = Floor(Box("TeleportingLift", new Vector3(0, 0), new Vector2(2, 0.5f), "Ground", 0.5f)).gameObject.AddComponent<TeleportingLerper>();
                    teleporting.targetTransform = Make("TeleportingTarget", new Vector3(0, 4)).transform;
                    teleporting.movementCurve = Linear();
                    teleporting.movementLength = 2;
                    var localAnchor = Make("LocalAnchor", new Vector3(8, 0));
                    var localTeleporting = Box("LocalTeleportingLift", Vector3.zero, new Vector2(2, 0.5f), "Ground", 0.5f, localAnchor.transform).AddComponent<LocalSpaceTeleportingLerper>();
                    // The target is at local (4, 0) under the anchor at (8, 0), which is world
                    // (12, 0).
                    localTeleporting.targetTransform = Make("LocalTeleportingTarget", new Vector3(4, 0), localAnchor.transform).transform;
                    localTeleporting.movementCurve = Linear();
                    localTeleporting.speed = 2;
                    var resetting = Box("ResettingLift", new Vector3(16, 0), new Vector2(2, 0.5f), "Ground", 0.5f).AddComponent<ResettingTeleportingLerper>();
                    resetting.targetTransform = Make("ResettingTarget", new Vector3(16, 4)).transform;
                    resetting.movementCurve = Linear();
                    resetting.speed = 2;
                    // The reset event logs "lift reset", which shows in the host's output when the
                    // lift resets.
                    resetting.ResetEvent = new UnityEvent();
                    resetting.ResetEvent.AddListener(() => Debug.Log("lift reset"));
                    break;
                case 4:
                    var route = Box("RoutePlatform", new Vector3(0, 0), new Vector2(2, 0.5f), "Ground", 0.5f).AddComponent<RouteFollowingTeleporter>();
                    // The route points are created without a parent, so they are world positions:
                    // (0,0), (3,0) and (3,3).
                    route.patrolPoints = new[] { new Vector3(0, 0), new Vector3(3, 0), new Vector3(3, 3) }.Select(p => Make("RoutePoint", p).transform).ToArray();
                    route.Speed = 3;
                    route.resetEvent = new UnityEvent();
                    route.resetEvent.AddListener(() => Debug.Log("route reset"));
                    var patrol = Box("PatrollingPlatform", new Vector3(8, 0), new Vector2(2, 0.5f), "Ground", 0.5f).AddComponent<PatrollingThing>();
                    patrol.patrolPoints = new[] { new Vector3(8, 0), new Vector3(12, 0), new Vector3(12, 3) }.Select(p => Make("PatrolPoint", p).transform).ToArray();
                    patrol.Speed = 2;
                    var orbit = Box("OrbitingPlatform", new Vector3(20, 2), new Vector2(2, 0.5f), "Ground", 0.5f).AddComponent<OrbitAroundPoint>();
                    // The centre is 2 units left of the platform at (20, 2), so the platform
                    // circles with radius 2.
                    orbit.pointToRotateAround = Make("OrbitCentre", new Vector3(18, 2)).transform;
                    orbit.Speed = 1;
                    break;
                case 5:
                    var projectile = Box("Projectile", Vector3.zero, new Vector2(0.4f, 0.4f), "Ground", 0).AddComponent<SimpleLinearProjectile>();
                    // KillerSpikes makes the projectile kill on contact. The configured projectile
                    // becomes a prefab that both shooters share.
                    projectile.gameObject.AddComponent<KillerSpikes>();
                    projectile.speed = 1;
                    projectile.gameObject.AsPrefab();
                    foreach (bool onJump in new[] { false, true })
                    {
                        // Both shooters sit at y 6.5, just under the ceiling at y 7: the timed one
                        // at x 4 and the jump-triggered one at x 14.
                        var shooter = Make(onJump ? "JumpShooter" : "TimedShooter", new Vector3(onJump ? 14 : 4, 6.5f)).AddComponent<KillerBallShooter>();
                        // Pointing up along -y makes the shooter face down, toward the floor; the
                        // spawn offset of (0, -0.5) goes the same way.
                        shooter.transform.up = Vector3.up * -1;
                        shooter.FireOnPlayerJump = onJump;
                        shooter.FireRate = 2;
                        shooter.projectile = projectile.gameObject;
                        shooter.projectileSpawnOffSet = new Vector3(0, -0.5f);
                        shooter.projectileSpeed = 4;
                        shooter.projectileLifeTime = 2.5f;
                    }
                    break;
                case 6:
                    var star = Make("Star", Vector3.zero);
                    star.layer = LayerMask.NameToLayer("Ground");
                    star.AddComponent<CircleCollider2D>().radius = 0.2f;
                    star.AddComponent<KillerSpikes>();
                    // Each star is a small killing circle of radius 0.2, with a downward speed of
                    // -3, a variance of 1 and some sideways noise.
                    var starMovement = star.AddComponent<RainingStarMovement>();
                    starMovement.speed = -3;
                    starMovement.speedVariance = 1;
                    starMovement.xNoiceStrength = 0.5f;
                    starMovement.xNoiceFrequency = 1;
                    // The dropper covers x -2 up to the right limit at x 28, both at y 6.5; an
                    // arena height of 11 matches the room's span from y -4 to 7.
                    var dropper = Make("StarDropper", new Vector3(-2, 6.5f)).AddComponent<StartDropper>();
                    dropper.RightLimit = Make("StarRightLimit", new Vector3(28, 6.5f)).transform;
                    dropper.arenaHeight = 11;
                    dropper.startPrefab = star.AsPrefab();
                    // Eight pooled stars are used. The gap between spawns eases linearly from 1
                    // down to 0.2 over a length of 20.
                    dropper.itemsInPool = 8;
                    dropper.spawnPlacementFrequency = 0.3f;
                    dropper.startSpawnInterval = 1;
                    dropper.finalSpawnInterval = 0.2f;
                    dropper.spawningFrequencyEasingLenght = 20;
                    dropper.spawningFrequencyEasing = Linear();
                    break;
                case 7:
                    var flipped = ScriptableObject.CreateInstance<AdvancedGravity>();
                    flipped.acceleration = new Vector2(0, 20);
                    flipped.maxSpeed = new Vector2(10, 20);
                    // In AdvancedGravity, while the velocity points along this upward pull (dot
                    // product above 0), the force becomes 20 × 1.5 = 30; otherwise it is 20.
                    flipped.fallingMultiplier = 1.5f;
                    var flipper = Make("GravityFlipper", new Vector3(8, 1)).AddComponent<GravityFlipper>();
                    flipper.thisCollider = flipper.gameObject.AddComponent<BoxCollider2D>();
                    // The flipper zone is 8 by 12 and centred on (8, 1), so it covers x 4..12 and
                    // y -5..7.
                    flipper.thisCollider.size = new Vector2(8, 12);
                    flipper.gravity = flipped;
                    // The flipped ceiling's bottom face is at y 6.5. Its reflection normal points
                    // down so that the ball can land on it under upward gravity.
                    Floor(Box("FlippedCeiling", new Vector3(8, 6.75f), new Vector2(8, 0.5f), "Ground"), SurfaceType.Flipped_White).defaultReflectionNormal = Vector2.down;
                    break;
                case 8:
                    var zeroG = Make("ZeroGRoom", new Vector3(12, 1)).AddComponent<ZeroGRoom>();
                    zeroG.thisCollider = zeroG.gameObject.AddComponent<BoxCollider2D>();
                    zeroG.thisCollider.size = new Vector2(8, 12);
                    // Acceleration is left at its zero default, so BasicGravity.Force returns zero
                    // here while maxSpeed still caps the velocity. The zone covers x 8..16.
                    zeroG.gravity = ScriptableObject.CreateInstance<BasicGravity>();
                    zeroG.gravity.maxSpeed = new Vector2(10, 20);
                    break;
                case 9:
                    var spikesObject = Make("FlippingSpikes", new Vector3(4, -3.75f));
                    spikesObject.layer = LayerMask.NameToLayer("Ground");
                    spikesObject.AddComponent<KillerSpikes>();
                    var flipping = spikesObject.AddComponent<FlippingSpikes>();
                    flipping.flipOnPlayerJump = true;
                    flipping.appearingOffSet = new Vector3(0, -1);
                    flipping.appearingCurve = Linear();
                    flipping.appearingLength = 0.3f;
                    flipping.disappearingLength = 0.3f;
                    // The hit box is 2 by 0.5 and centred at y -3.75, so it lies on the floor from
                    // y -4 to -3.5.
                    var hitBox = spikesObject.AddComponent<BoxCollider2D>();
                    hitBox.size = new Vector2(2, 0.5f);
                    flipping.hitBox = hitBox;
                    var invisible = Make("InvisibleWall", new Vector3(12, -2)).AddComponent<InvisibleWall>();
                    invisible.gameObject.AddComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
                    invisible.FlashLenght = 0.5f;
                    // The flash curve rises from 0 to 1 at the halfway point and falls back to 0,
                    // over a flash length of 0.5.
                    invisible.EasingCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
                    break;
                case 10:
                    var key = Make("Key", new Vector3(4, -3)).AddComponent<Key>();
                    key.graphicParent = Make("KeyGraphics", Vector3.zero, key.transform).transform;
                    key.activatedParticle = Particles("KeyParticles", key.transform);
                    key.activationExplosion = Particles("KeyExplosion", key.transform);
                    key.activatedRotation = new Vector3(0, 0, 90);
                    key.rotationLenght = 0.5f;
                    key.animationEasing = Linear();
                    key.impactEvent = "event:/Key/Activated";
                    // The key's activation calls Activate on this component, which moves the
                    // camera target offset by (0, 2) on the room's camera rig.
                    var cameraSettings = key.gameObject.AddComponent<ChangeCameraSettings>();
                    cameraSettings.platformCamera = cameraRig;
                    cameraSettings.newTargetPositionOffSet = new Vector3(0, 2);
                    key.KeyActivatedEvent = new UnityEvent();
                    key.KeyActivatedEvent.AddListener(cameraSettings.Activate);
                    // The block covers y -4..-3 below the key at (4, -3). The key itself is passed
                    // as the block's bounce effect.
                    Floor(Box("KeyBlock", new Vector3(4, -3.5f), new Vector2(2, 1), "Ground"), SurfaceType.White_Basic, key);
                    var glass = Box("Glass", new Vector3(14, -3.5f), new Vector2(2, 1), "Ground", 0.7f);
                    var disappearing = glass.AddComponent<DisappearingWall>();
                    // The glass's DisappearingWall is passed in as its own bounce effect.
                    Floor(glass, SurfaceType.Disappearing, disappearing);
                    var bounceEvent = Box("Trampoline", new Vector3(9, -3.5f), new Vector2(2, 1), "Ground").AddComponent<GenericBounceEvent>();
                    bounceEvent.playerBounced = new UnityEvent();
                    // Bouncing on the trampoline at x 9 calls GetBack on the glass at x 14; this
                    // links the two.
                    bounceEvent.playerBounced.AddListener(disappearing.GetBack);
                    Floor(bounceEvent.gameObject, SurfaceType.Smol_Disappearing, bounceEvent);
                    break;
                case 11:
                    var clock = Make("SurvivalClock", new Vector3(10, 5)).AddComponent<SurvivalClock>();
                    clock.clockText = clock.gameObject.AddComponent<TextMeshPro>();
                    // The shadow is a child text that starts empty; it is scaled by up to 1.3 on x
                    // and y while the 30-unit countdown runs.
                    clock.shadow = Text("ClockShadow", Vector3.zero, "", clock.transform);
                    clock.countdownTime = 30;
                    clock.shadowSizeEasing = Linear();
                    clock.shadowSizeScaling = new Vector3(1.3f, 1.3f, 1);
                    var fading = Make("Hint", new Vector3(0, 3)).AddComponent<FadeInFadeOutText>();
                    fading.text = fading.gameObject.AddComponent<TextMeshPro>();
                    fading.text.text = "Hold right";
                    // The hint waits 0.5, fades in to full alpha over 0.5, shows for 1 and fades
                    // out over 0.5.
                    fading.fadeIn = new FadeInInformation { FadeLength = 0.5f, TargetAlpha = 1, FadeEasing = Linear() };
                    fading.fadeOut = new FadeInInformation { FadeLength = 0.5f, TargetAlpha = 0, FadeEasing = Linear() };
                    fading.startDelay = 0.5f;
                    fading.showingLenght = 1;
                    var spinner = Ui("Spinner", canvas).AddComponent<UiIdleRotation>();
                    // These two fields are non-public, so they are set by reflection; the float
                    // literals must match the fields' type or SetValue throws.
                    SetSerializedField(spinner, "rotationSpeed", 90f);
                    SetSerializedField(spinner, "rotationSpeedRandomness", 10f);
                    // Both hints share the position (0, 2), and each one is tied to a single
                    // platform type.
                    Text("DesktopHint", new Vector3(0, 2), "Arrow keys steer").gameObject.AddComponent<PlatformDependentText>().platform = PlatformType.Desktop;
                    Text("MobileHint", new Vector3(0, 2), "Tilt to steer").gameObject.AddComponent<PlatformDependentText>().platform = PlatformType.Mobile;
                    // This platform is on the "OneWayObstacle" layer, not "Ground"; at 4 wide and
                    // centred on x 4 it covers x 2..6 at y -1.
                    Floor(Box("OneWayPlatform", new Vector3(4, -1), new Vector2(4, 0.3f), "OneWayObstacle", 0.5f));
                    break;
            }
        }
    }
}
