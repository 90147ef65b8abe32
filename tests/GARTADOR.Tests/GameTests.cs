/*
 * Plays the game end to end under xUnit: each test loads its own scene, drives it through Play and
 * direct calls on players, the transmitter and spawners, then checks positions, counters, HUD
 * texts and sounds. The helper properties look up players, HUD panels, the transmitter controller
 * and its bar on every access, so they follow the scene as it is at that moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GARTADOR.Tests
{
    /// <summary>
    /// The game's jobs, each on a new load of the example's scene.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// xUnit builds a new GameTests for every test, so each one starts from a freshly loaded
        /// scene.
        /// </summary>
        private readonly GameManager mGame = Scene.Load();

        private PlayerController P0 => mGame.Players[0];
        private PlayerController P1 => mGame.Players[1];
        private PlayerHud Hud0 => InGameUI.Instance.PlayerHuds[0];
        private PlayerHud Hud1 => InGameUI.Instance.PlayerHuds[1];
        private TransmitterController Transmitter => mGame.Transmitter.GetComponent<TransmitterController>();
        private TransmitterLevelBar Bar => Transmitter.CurrentTransmitterLevelBar;

        /// <summary>
        /// A false return from Program.Run fails the test before any assertion on the line's
        /// effects.
        /// </summary>
        private void Play(string line) => Assert.True(Program.Run(mGame, line));

        private static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

        private static int EnemiesNear(Component spawner)
        {
            // Counts Enemy-tagged objects closer than 3.01 units, whichever spawner made them.
            return Tagged("Enemy").Count(enemy => Vector3.Distance(spawner.transform.position, enemy.transform.position) < 3.01f);
        }

        [Fact]
        public void StartInitsEachPlayerInOrderWithItsControllerColourAndHud()
        {
            Assert.Equal(new[] { 0, 1 }, mGame.Players.Select(player => player.PlayerID));
            // Player 0 is on the keyboard with joystick id -1, and player 1 is on a joystick with
            // a positive id.
            Assert.Equal((ControllerType.Keyboard, -1, ControllerType.Joystick), (P0.Controller, P0.JoyStickID, P1.Controller));
            Assert.True(P1.JoyStickID > 0 && Hud1.gameObject.activeSelf);
            Assert.Equal(P1.PlayerColors[1], P1.GetComponent<Renderer>().material.color);
            // MagazineText shows the spare magazine count, 3 at start.
            Assert.Equal(("P2", "M1", "30/30", "3"), (Hud1.PlayerText.text, Hud1.WeaponText.text, Hud1.AmmoText.text, Hud1.MagazineText.text));
        }

        [Fact]
        public void MovesCappedAtMaxVelocityAndStopsWhenLetGo()
        {
            Play($"120 Horizontal_K=1 Vertical_{P1.JoyStickID}=-1");
            // After both axes are held, player 0's x speed must sit within 1 of MaxVelocity, so
            // the cap holds; sixty idle steps must then bring it under 0.1.
            Assert.InRange(P0.GetComponent<Rigidbody>().velocity.x, P0.MaxVelocity - 1, P0.MaxVelocity + 1);
            Assert.True(P0.transform.position.x > 5 && P1.transform.position.z < -16);
            Play("60");
            Assert.True(P0.GetComponent<Rigidbody>().velocity.magnitude < 0.1f);
        }

        [Fact]
        public void KeyboardAimsAtTheMouseAndJoystickAtItsStick()
        {
            // The screen's centre is the ground's origin.
            Play($"30 mouse=960,540 AimHorizontal_{P1.JoyStickID}=1");
            Assert.True(Vector3.Distance(P0.transform.forward, new Vector3(3, 0, 8).normalized) < 0.05f);
            Assert.True(Vector3.Distance(P1.transform.forward, new Vector3(1, 0, 0)) < 0.05f);
        }

        [Fact]
        public void FiresOncePerCooldownWithFlareShellAndSpreadEitherWay()
        {
            Play($"120 Fire_{P1.JoyStickID}=1");
            // Shots are read from the magazine drop, and bullet and shell counts must match it
            // exactly; 15 to 20 shots in 120 steps bounds the cooldown.
            int shots = 30 - P1.Projectiles[0].CurrentMagazine;
            Assert.InRange(shots, 15, 20);
            GameObject[] bullets = Tagged("Projectile");
            Assert.Equal((shots, shots), (bullets.Length, Tagged("Shell").Length));
            Assert.All(Tagged("Flare"), flare => Assert.Equal(P1.MuzzleTrans, flare.transform.parent));
            Assert.All(bullets, bullet => Assert.True(bullet.GetComponent<Rigidbody>().velocity.z > 10));
            // Spread is random, so these checks need at least one bullet veering each way.
            Assert.Contains(bullets, bullet => bullet.GetComponent<Rigidbody>().velocity.x < 0);
            Assert.Contains(bullets, bullet => bullet.GetComponent<Rigidbody>().velocity.x > 0);
            Assert.Equal(($"{30 - shots}/30", P1.M1Sfx), (Hud1.AmmoText.text, P1.GetComponent<AudioSource>().lastOneShot));
            P1.Projectiles[0].CurrentMagazine = 0;
            P1.Projectiles[0].MagazineAmount = 0;
            Play($"60 Fire_{P1.JoyStickID}=1");
            Assert.Equal(shots, Tagged("Projectile").Length);
        }

        [Fact]
        public void ReloadsAnEmptyMagazineAfterThreeSecondsHeldOnThatGun()
        {
            P0.Projectiles[0].CurrentMagazine = 0;
            // Empty after 170 steps and full after 190, so the three seconds of the name fall
            // between those counts; the reload uses a spare, 3 down to 2.
            Play("170");
            Assert.Equal(0, P0.Projectiles[0].CurrentMagazine);
            Play("20");
            Assert.Equal(("30/30", "2", 2), (Hud0.AmmoText.text, Hud0.MagazineText.text, P0.Projectiles[0].MagazineAmount));
            P0.Projectiles[0].CurrentMagazine = 0;
            // The gun is held for 120 steps, then 60 on the other gun, then 120 again; neither
            // stretch on this gun reaches 170, so it stays empty.
            Play("120");
            Play("1 S_K=1");
            Play("60");
            Play("1 S_K=1");
            Play("120");
            Assert.Equal(0, P0.Projectiles[0].CurrentMagazine);
        }

        [Fact]
        public void SwitchCyclesTheGunsAndFiresTheNewOne()
        {
            Play("1 S_K=1");
            Assert.Equal(("M2", "8/8"), (Hud0.WeaponText.text, Hud0.AmmoText.text));
            Play("40 Fire_K=1");
            // Forty steps of holding fire give one M2 shot, and M2 leaves no shell.
            Assert.Equal(("7/8", P0.M2Sfx, 0), (Hud0.AmmoText.text, P0.GetComponent<AudioSource>().lastOneShot, Tagged("Shell").Length));
            Play("1 S_K=1");
            Assert.Equal("M1", Hud0.WeaponText.text);
        }

        [Fact]
        public void DamageHurtsHealingStopsAtMaxHealthAndNoHealthOrAFallKills()
        {
            Play("damage Player0 30");
            // 30 damage from 100 leaves 70, drawn as a 0.7 fill.
            Assert.Equal((70, 0.7f, P0.HitFleshSfx), (P0.Health, Hud0.HealthFill.fillAmount, P0.GetComponent<AudioSource>().lastOneShot));
            P0.GiveHealth(50);
            Assert.Equal(PlayerController.MaxHealth, P0.Health);
            P0.GiveDamage(100);
            Assert.True(!P0.GetComponent<Collider>().enabled && P0.GetComponent<Rigidbody>().isKinematic);
            P0.GetComponent<AudioSource>().lastOneShot = null;
            // A dead player takes further damage without the hit sound.
            P0.GiveDamage(10);
            Assert.Null(P0.GetComponent<AudioSource>().lastOneShot);
            Play("230");
            Assert.True(P0 != null && P0.transform.position.y < -3);
            P1.transform.position = new Vector3(0, -5.1f, 0);
            Play("20");
            // P0 still exists after 230 steps, sunk below -3, and compares equal to null by now;
            // P1, moved to y -5.1, reaches health 0 within 20 steps without damage.
            Assert.True(P0 == null && P1.Health == 0);
        }

        [Fact]
        public void AmmoAddsASpareMagazineShownOnlyForTheActiveGun()
        {
            P0.AddAmmo(0);
            P0.AddAmmo(1);
            // AddAmmo(0) raises the active M1 from 3 to 4 spares on the HUD; AddAmmo(1) leaves gun
            // 1 at 3 without touching the HUD.
            Assert.Equal(("4", 3), (Hud0.MagazineText.text, P0.Projectiles[1].MagazineAmount));
        }

        [Fact]
        public void ChargingWithinFiveUnitsFillsTheBarAndShowsItsEffects()
        {
            P0.transform.position = new Vector3(0, 0, -4);
            Play("2 Action_K=1");
            // At 4 units, inside the name's five, two steps of Action give 0.2.
            Assert.Equal(0.2f, Bar.CurrentAmount);
            Assert.True(Transmitter.FocusParticle.activeSelf && Transmitter.CurrentAnimator.GetBool("IsCharging"));
            Assert.Equal(Transmitter.FocusMat, Transmitter.mRenderer.material);
            P0.transform.position = new Vector3(0, 0, -6);
            Play("125");
            Assert.False(Transmitter.FocusParticle.activeSelf || Transmitter.CurrentAnimator.GetBool("IsCharging"));
            Assert.Equal(Transmitter.DefaultMat, Transmitter.mRenderer.material);
            Play("2 Action_K=1");
            // After 125 steps at 6 units the effects are off, and Action from there leaves the bar
            // at 0.
            Assert.Equal(0, Bar.CurrentAmount);
        }

        [Fact]
        public void LevelsLootDrainAndTheLastLevelSucceeds()
        {
            Transmitter.Charge(5);
            // Charge(5) brings level 1 to its loot action; Action pressed within range during it
            // starts no focus effect.
            Assert.True(Transmitter.InLootAction && Transmitter.LootActionPack.activeSelf);
            P0.transform.position = new Vector3(0, 0, -4);
            Play("130");
            Play("2 Action_K=1");
            Assert.False(Transmitter.FocusParticle.activeSelf);
            Assert.Equal((1, 5f), (Transmitter.CurrentLevel, Bar.CurrentAmount));
            Play("180");
            Assert.Equal((2, 10f), (Transmitter.CurrentLevel, Bar.FullAmount));
            Assert.False(Transmitter.LootActionPack.activeSelf);
            // Ending the loot action lifts the level to 2, with a full amount of 10, and leaves 2
            // to 4 enemies near each loot spawner.
            Assert.All(mGame.LootSpawnersController.Spawners, spawner => Assert.InRange(EnemiesNear(spawner), 2, 4));
            Transmitter.Charge(2);
            Play("60");
            // Sixty steps take a charge of 2 down to about 1.3, and 300 more drain it to 0.
            Assert.InRange(Bar.CurrentAmount, 1.19f, 1.41f);
            Play("300");
            Assert.Equal(0, Bar.CurrentAmount);
            Transmitter.Charge(10);
            Play("310");
            Transmitter.Charge(15);
            Play("310");
            Assert.True(Transmitter.GetComponent<AudioSource>().isPlaying && InGameUI.Instance.SuccessText.activeSelf);
        }

        [Fact]
        public void ADestroyedTransmitterExplodesSinksAndFailsTheGame()
        {
            Play("damage Transmitter 40");
            // 40 damage leaves the health bar's x scale at 0.6, checked to three decimals.
            Assert.Equal(0.6f, Transmitter.CurrentHealthBar.FillSprite.localScale.x, 3);
            Transmitter.Charge(1);
            Play("damage Transmitter 60");
            Play("damage Transmitter 1");
            Assert.True(Transmitter.BigExplosion.activeSelf && Transmitter.BigExplosion.transform.parent == null);
            Assert.True(Transmitter.GetComponent<AudioSource>().isPlaying);
            Play("250");
            // After 250 steps the transmitter is inactive at y -2 once truncated, and the bar
            // keeps its Charge(1).
            Assert.Equal((false, -2), (mGame.Transmitter.activeSelf, (int)mGame.Transmitter.transform.position.y));
            Assert.Equal(1, Bar.CurrentAmount);
            Assert.True(InGameUI.Instance.FailedText.activeSelf);
        }

        [Fact]
        public void SpawnersSpawnOnTheirTimerWithinRadiusAndMassSpawnsFromMinToMax()
        {
            Play("610");
            // 610 steps leave 4 enemies around the Respawn spawners in all; 310 more at level 2
            // bring the total to 6.
            Assert.Equal(4, Tagged("Respawn").Sum(spawner => EnemiesNear(spawner.transform)));
            Transmitter.CurrentLevel = 2;
            Play("310");
            Assert.Equal(6, Tagged("Respawn").Sum(spawner => EnemiesNear(spawner.transform)));
            var counts = new int[5];
            for (int i = 0; i < 60; i++)
            {
                int before = Tagged("Enemy").Length;
                mGame.LootSpawnersController.Spawners[0].StartMassSpawn();
                // An increase of 5 or more indexes past counts and fails the test.
                counts[Tagged("Enemy").Length - before]++;
            }

            // Over 60 mass spawns, none adds 0 or 1 enemy, and each of 2, 3 and 4 occurs at least
            // once.
            Assert.True(counts[0] + counts[1] == 0 && counts[2] * counts[3] * counts[4] > 0);
        }

        [Fact]
        public void LootSpawningBurstsAtTwoDifferentSpawners()
        {
            for (int i = 0; i < 10; i++)
            {
                mGame.LootSpawnersController.StartSpawning();
            }

            // Ten calls of 2 to 4 enemies each give the 20 to 40 expected at every spawner.
            Assert.All(mGame.LootSpawnersController.Spawners, spawner => Assert.InRange(EnemiesNear(spawner), 20, 40));
        }

        [Fact]
        public void TheHudRoutesEachUpdateToItsPlayersPart()
        {
            InGameUI.Instance.OnUpdateCurrentMineAmount(1, 3);
            InGameUI.Instance.OnUpdateHealthBar(1, 100, 25);
            // Only player 1's panel changes, 25 of 100 health being a 0.25 fill; player 0 keeps a
            // null mine text and a full fill.
            Assert.Equal(("3", 0.25f, null, 1f), (Hud1.MineText.text, Hud1.HealthFill.fillAmount, Hud0.MineText.text, Hud0.HealthFill.fillAmount));
        }
    }
}
