/*
 * Reads commands from standard input until it ends and drives the match with them. A line that
 * starts with a number sets input axes and the mouse position, then runs that many frames; damage,
 * heal and ammo lines act on the scene's objects directly. Scene.Load runs first because it builds
 * the scene and returns the GameManager that every command goes through. After each line, accepted
 * or not, the state is printed from the players, their HUD texts, the transmitter and the counts
 * of tagged objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace GARTADOR
{
    /// <summary>
    /// Does the engine's part: loads the scene and plays it from typed lines, printing the match's
    /// state after each.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Sets the invariant culture, whose decimal separator is '.', as the default; the
            // typed numbers and the printed status use that separator.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            // Load has already run one frame, so every Start, including the players' Init, is done
            // before the first command.
            GameManager manager = Scene.Load();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Run(manager, line))
                {
                    Console.WriteLine("accepts: N [Name=value ...] [mouse=x,y] | damage Player0|Player1|Transmitter N | heal 0|1 N | ammo 0|1 gun");
                }

                // The status is printed even after the usage line, so a rejected command still
                // shows the unchanged state.
                Console.WriteLine(Status(manager));
            }
        }

        /// <summary>
        /// Carries out one typed line; false when the line is not one it accepts.
        /// </summary>
        public static bool Run(GameManager manager, string line)
        {
            // Repeated spaces give no empty words. An empty line gives no words, so it falls
            // through to words[2], throws IndexOutOfRangeException and is rejected.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // For example, "30 Horizontal=1" holds that axis for 30 frames, half a second at
                // 1/60 s a frame.
                if (words.Length > 0 && int.TryParse(words[0], out int frames))
                {
                    // Axes from the previous command are dropped, so each command holds only what
                    // it names. The mouse position is not cleared and keeps its last value.
                    Input.Release();
                    // A word without '=' has no pair[1] and is rejected. Any axes set before it in
                    // the same line stay set, and no frames run.
                    foreach (string[] pair in words.Skip(1).Select(word => word.Split('=')))
                    {
                        if (pair[0] == "mouse")
                        {
                            // "mouse=960,540" gives (960, 540, 0). A single number leaves xy[1]
                            // missing and the line is rejected.
                            float[] xy = pair[1].Split(',').Select(float.Parse).ToArray();
                            Input.mousePosition = new Vector3(xy[0], xy[1], 0);
                        }
                        else
                        {
                            Input.Set(pair[0], float.Parse(pair[1]));
                        }
                    }

                    // A count of zero or less runs no frames but is still accepted.
                    for (int i = 0; i < frames; i++)
                    {
                        Engine.RunFrame(Scene.FrameTime);
                    }

                    return true;
                }

                // The amount is parsed before the command is known, so every non-numeric command
                // needs three words. An unknown word with a valid amount leaves the switch and
                // returns false.
                float amount = float.Parse(words[2]);
                switch (words[0])
                {
                    case "damage":
                        // An unknown player name gives IndexOf -1. Players[-1] then throws
                        // ArgumentOutOfRangeException, an ArgumentException, so the line is
                        // rejected.
                        GameObject target = words[1] == "Transmitter" ? manager.Transmitter
                            : manager.Players[Array.IndexOf(new[] { "Player0", "Player1" }, words[1])].gameObject;
                        target.GetComponent<Damagable>().TakeDamage(amount);
                        return true;
                    case "heal":
                        manager.Players[int.Parse(words[1])].GiveHealth(amount);
                        return true;
                    case "ammo":
                        // The cast truncates toward zero, so "ammo 0 2.9" adds 2.
                        manager.Players[int.Parse(words[1])].AddAmmo((int)amount);
                        return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
            }

            return false;
        }

        private static string Status(GameManager manager)
        {
            string status = $"t={Time.time:0.00}";
            for (int i = 0; i < manager.PlayerCount; i++)
            {
                PlayerController player = manager.Players[i];
                PlayerHud hud = InGameUI.Instance.PlayerHuds[i];
                // A destroyed player compares equal to null under the engine's == operator.
                if (player == null)
                {
                    status += $" | P{i} gone";
                    continue;
                }

                Vector3 at = player.transform.position;
                Vector3 forward = player.transform.forward;
                // Atan2(x, z) measures the heading from +z toward +x: forward (0,0,1) prints 0,
                // (1,0,0) prints 90 and (0,0,-1) prints 180.
                status += $" | P{i} at ({at.x:0.0}, {at.z:0.0}) facing {MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI:0} health {player.Health:0}"
                    + $" hud {hud.WeaponText.text} {hud.AmmoText.text} mags {hud.MagazineText.text} health {hud.HealthFill.fillAmount:0.00}";
            }

            var transmitter = manager.Transmitter.GetComponent<TransmitterController>();
            TransmitterLevelBar bar = transmitter.CurrentTransmitterLevelBar;
            return status + $" | transmitter level {transmitter.CurrentLevel} bar {bar.CurrentAmount:0.0}/{bar.FullAmount}"
                + $" health {transmitter.CurrentHealthBar.CurrentHealth:0} focus {transmitter.IsFocussed} loot {transmitter.InLootAction}"
                + $" | enemies {GameObject.FindGameObjectsWithTag("Enemy").Length} projectiles {GameObject.FindGameObjectsWithTag("Projectile").Length}"
                + (InGameUI.Instance.SuccessText.activeSelf ? " | SUCCESS" : "") + (InGameUI.Instance.FailedText.activeSelf ? " | FAILED" : "");
        }
    }
}
