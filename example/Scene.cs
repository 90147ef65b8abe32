/*
 * Builds the match's objects in code and returns its GameManager. Every field is filled under an
 * inactive root, so no Awake runs before the wiring is complete. Activating the root then wakes
 * them, and one frame runs their Starts. Templates for spawned objects live under a second root
 * that is never activated, so they never run and are never found by tag. Instantiated copies keep
 * their template's own active flag and take a new parent, so they come to life.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GARTADOR
{
    /// <summary>
    /// Builds the objects the game's scene would hold, joined as the editor joins them, under an
    /// inactive root, then activates it and runs its first frame. Prefabs stay out of the scene.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// One frame is 1/60 s, so 60 frames advance Time.time by one second.
        /// </summary>
        public const float FrameTime = 1 / 60f;

        public static GameManager Load()
        {
            // Clears the engine's object list, so calling Load again starts from an empty scene at
            // time 0.
            Engine.Reset();
            var root = new GameObject("Scene");
            // While the root is inactive, AddComponent beneath it calls no Awake; the components
            // wake only once their fields are set.
            root.SetActive(false);
            var prefabs = new GameObject("Prefabs");
            // This object is never activated, so anything under it stays asleep.
            prefabs.SetActive(false);

            // The camera sits 30 units up. Euler(90, 0, 0) turns its forward from +z to -y, so the
            // screen centre (960, 540) casts a ray straight down onto (0, 0, 0). The MainCamera
            // tag is how Camera.main finds it.
            GameObject camera = Child(root, "Main Camera", new Vector3(0, 30, 0));
            camera.tag = "MainCamera";
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            camera.AddComponent<Camera>();
            // The ground's top is at y = 0.
            Add<BoxCollider>(root, "Ground", new Vector3(0, -0.5f, 0)).size = new Vector3(100, 1, 100);

            var transmitter = Add<TransmitterController>(root, "Transmitter");
            GameObject tmc = transmitter.gameObject;
            tmc.tag = "Tmc";
            transmitter.damagable = tmc.AddComponent<Damagable>();
            transmitter.InitalHealth = 100;
            transmitter.CurrentHealthBar = Add<HealthBar>(tmc, "HealthBar");
            // The Fill child is the transform that HealthBar scales along x.
            transmitter.CurrentHealthBar.FillSprite = Child(transmitter.CurrentHealthBar.gameObject, "Fill").transform;
            transmitter.TransmitterLevelBars = new List<TransmitterLevelBar>();
            // The bars are made and listed in order LevelBar1 to LevelBar3.
            for (int i = 1; i <= 3; i++)
            {
                var bar = Add<TransmitterLevelBar>(tmc, "LevelBar" + i);
                bar.FillSprite = Child(bar.gameObject, "Fill").transform;
                transmitter.TransmitterLevelBars.Add(bar);
            }

            transmitter.LootActionTime = 5;
            transmitter.ConsumeRate = 0.1f;
            // These three children are created inactive, so they start hidden.
            transmitter.LootActionPack = Child(tmc, "LootActionPack", default, false);
            transmitter.BigExplosion = Child(tmc, "BigExplosion", default, false);
            transmitter.FocusParticle = Child(tmc, "FocusParticle", default, false);
            transmitter.CurrentAnimator = tmc.AddComponent<Animator>();
            transmitter.mRenderer = tmc.AddComponent<MeshRenderer>();
            // DefaultMat is the same Material instance the renderer holds; FocusMat is a separate
            // one.
            transmitter.DefaultMat = transmitter.mRenderer.material = new Material();
            transmitter.FocusMat = new Material();
            tmc.AddComponent<AudioSource>();

            // The enemy template carries only its tag and no components.
            GameObject enemy = Child(prefabs, "Enemy");
            enemy.tag = "Enemy";
            // The two spawners at z = 20 are flagged SelfSpawner. The two at z = -20 stay
            // unflagged and go into the LootSpawners list instead.
            AddSpawner(root, new Vector3(-20, 0, 20), enemy).SelfSpawner = true;
            AddSpawner(root, new Vector3(20, 0, 20), enemy).SelfSpawner = true;
            var loot = Add<SpawnerController>(root, "LootSpawners");
            loot.Spawners = new List<Spawner> { AddSpawner(root, new Vector3(-20, 0, -20), enemy), AddSpawner(root, new Vector3(20, 0, -20), enemy) };

            var ui = Add<InGameUI>(root, "HUD");
            ui.SuccessText = Child(ui.gameObject, "SuccessText", default, false);
            ui.FailedText = Child(ui.gameObject, "FailedText", default, false);
            ui.PlayerHuds = new List<PlayerHud>();
            for (int i = 0; i < 2; i++)
            {
                // Each HUD is created inactive and stays hidden until PlayerHud.Activate turns it
                // on.
                var hud = Child(ui.gameObject, "PlayerHud" + i, default, false).AddComponent<PlayerHud>();
                hud.PlayerText = Add<Text>(hud.gameObject, "Player");
                hud.WeaponText = Add<Text>(hud.gameObject, "Weapon");
                hud.AmmoText = Add<Text>(hud.gameObject, "Ammo");
                hud.MagazineText = Add<Text>(hud.gameObject, "Magazines");
                hud.MineText = Add<Text>(hud.gameObject, "Mines");
                hud.HealthFill = Add<Image>(hud.gameObject, "Health");
                ui.PlayerHuds.Add(hud);
            }

            // Start calls follow the engine's object list, which is in creation order. GameManager
            // is made before the player objects, so its Start, which Inits the players, runs
            // before any Start on them.
            var manager = Add<GameManager>(root, "GameManager");
            manager.Transmitter = tmc;
            manager.LootSpawnersController = loot;
            // Player0 uses the keyboard at x = -3 and Player1 a joystick at x = 3, both at z = -8.
            manager.Players = new List<PlayerController>
            {
                AddPlayer(root, prefabs, "Player0", new Vector3(-3, 0, -8), ControllerType.Keyboard),
                AddPlayer(root, prefabs, "Player1", new Vector3(3, 0, -8), ControllerType.Joystick)
            };

            // Wakes every behaviour under the root, now that all fields are set.
            root.SetActive(true);
            // This first frame runs every Start, so Time.time is already 1/60 when Load returns.
            Engine.RunFrame(FrameTime);
            return manager;
        }

        /// <summary>
        /// The parent is set before localPosition, so the position is relative to the parent.
        /// </summary>
        private static GameObject Child(GameObject parent, string name, Vector3 localPosition = default, bool active = true)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            child.transform.localPosition = localPosition;
            child.SetActive(active);
            return child;
        }

        private static T Add<T>(GameObject parent, string name, Vector3 localPosition = default) where T : Component, new()
        {
            return Child(parent, name, localPosition).AddComponent<T>();
        }

        /// <summary>
        /// Each spawner is a root child tagged Respawn, with a radius of 3, a timer of 10 and a
        /// spawn count of 2 to 4.
        /// </summary>
        private static Spawner AddSpawner(GameObject root, Vector3 position, GameObject prefab)
        {
            var spawner = Add<Spawner>(root, "Spawner", position);
            spawner.gameObject.tag = "Respawn";
            spawner.Prefabs = new[] { prefab };
            spawner.Radius = 3;
            spawner.SpawnTimer = 10;
            spawner.MinSpawnCount = 2;
            spawner.MaxSpawnCount = 4;
            return spawner;
        }

        private static PlayerController AddPlayer(GameObject root, GameObject prefabs, string name, Vector3 position, ControllerType controller)
        {
            var player = Add<PlayerController>(root, name, position);
            GameObject body = player.gameObject;
            body.AddComponent<MeshRenderer>().material = new Material();
            body.AddComponent<Rigidbody>().drag = 5;
            var box = body.AddComponent<BoxCollider>();
            // A 1×2×1 box centred one unit up spans y 0 to 2, so it stands on the ground's top.
            box.center = new Vector3(0, 1, 0);
            box.size = new Vector3(1, 2, 1);
            body.AddComponent<AudioSource>();
            body.AddComponent<Damagable>();

            player.Controller = controller;
            player.Health = PlayerController.MaxHealth;
            player.MovementSpeed = 60;
            player.MaxVelocity = 5;
            player.PlayerColors = new[] { new Color(1, 0.2f, 0.2f), new Color(0.2f, 0.4f, 1) };
            player.MuzzleTrans = Child(body, "Muzzle", new Vector3(0, 1, 1)).transform;
            player.ShellExaust = Child(body, "ShellExaust", new Vector3(0.5f, 1, 0)).transform;
            player.M1Sfx = new AudioClip();
            player.M2Sfx = new AudioClip();
            player.HitFleshSfx = new AudioClip();
            // The guns follow WeaponType order. M1 has 30-round magazines, 3 spares and a 0.1 s
            // cooldown. M2 has 8-round magazines, 2 spares and a 0.5 s cooldown. Only M1 ejects
            // shells.
            player.Projectiles = new[]
            {
                new Projectile { CurrentMagazine = 30, MaxMagazine = 30, MagazineAmount = 3, RapidFireCooldown = 0.1f, SpreadAmount = 0.05f, Power = 1000, HasShells = true },
                new Projectile { CurrentMagazine = 8, MaxMagazine = 8, MagazineAmount = 2, RapidFireCooldown = 0.5f, SpreadAmount = 0.2f, Power = 1500 }
            };
            // Every AddPlayer call makes its own Bullet, MuzzleFlare and Shell templates under
            // Prefabs.
            GameObject bullet = Child(prefabs, "Bullet");
            bullet.tag = "Projectile";
            bullet.AddComponent<Rigidbody>();
            GameObject flare = Child(prefabs, "MuzzleFlare");
            flare.tag = "Flare";
            GameObject shell = Child(prefabs, "Shell");
            shell.tag = "Shell";
            // Both guns of a player share the same three templates.
            foreach (Projectile gun in player.Projectiles)
            {
                gun.ProjectilePrefab = bullet;
                gun.MuzzleFlarePrefab = flare;
                gun.ShellPrefab = shell;
            }

            return player;
        }
    }
}
