using UnityEngine;

namespace GARTADOR
{
    /// <summary>
    /// One gun of a player: its magazines, rate of fire and what it spawns when it fires.
    /// </summary>
    [System.Serializable]
    public class Projectile
    {
        public int CurrentMagazine;
        public int MaxMagazine;
        /// <summary>
        /// Spare magazines.
        /// </summary>
        public int MagazineAmount;
        public float RapidFireCooldown;

        public GameObject ProjectilePrefab;
        public GameObject MuzzleFlarePrefab;
        public bool HasShells;
        public GameObject ShellPrefab;

        public float SpreadAmount;
        public float Power;
    }
}
