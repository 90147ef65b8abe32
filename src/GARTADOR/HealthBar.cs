/*
 * Keeps health between 0 and MaxHealth and scales the fill's x to the remaining fraction. Init
 * sets MaxHealth, so it comes before any UpdateHealth.
 */
using UnityEngine;

namespace GARTADOR
{
    /// <summary>
    /// Health shown as a fill, the way TransmitterLevelBar shows charge.
    /// </summary>
    public class HealthBar : MonoBehaviour
    {
        public float MaxHealth;
        public float CurrentHealth;

        public Transform FillSprite;

        public bool IsAlive
        {
            get { return CurrentHealth > 0; }
        }

        public void Init(float health)
        {
            MaxHealth = health;
            CurrentHealth = health;
            // A change of 0 draws the bar full.
            UpdateHealth(0);
        }

        public void UpdateHealth(float change)
        {
            // With a MaxHealth of 100, 30 health and a change of -50, the clamp gives 0 and the
            // scale 0.
            CurrentHealth = Mathf.Clamp(CurrentHealth + change, 0, MaxHealth);
            FillSprite.localScale = new Vector3(CurrentHealth / MaxHealth, 1, 1);
        }
    }
}
