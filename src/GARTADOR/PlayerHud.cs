/*
 * Writes one player's HUD texts and health fill. mMagCapacity remembers the capacity from the last
 * weapon switch or update, so Reload can show a full magazine from the spare count alone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GARTADOR
{
    /// <summary>
    /// One player's part of the HUD: the active gun, its ammunition, mines and health.
    /// </summary>
    public class PlayerHud : MonoBehaviour
    {
        public Text PlayerText;
        public Text WeaponText;
        public Text AmmoText;
        public Text MagazineText;
        public Text MineText;
        public Image HealthFill;

        /// <summary>
        /// Set only by UpdateCurrentMagCapacity; until then it is 0, and Reload shows "0/0".
        /// </summary>
        private int mMagCapacity;

        public void Activate(int playerId)
        {
            // Ids count from 0 but the label from 1, so player 0 shows "P1".
            PlayerText.text = "P" + (playerId + 1);
            gameObject.SetActive(true);
        }

        public void SwitchWeapon(WeaponType weaponType, int magAmount, int loadedBullets, int magCapacity)
        {
            WeaponText.text = weaponType.ToString();
            UpdateCurrentMagCapacity(magAmount, loadedBullets, magCapacity);
        }

        /// <summary>
        /// For example, after SwitchWeapon(M2, 2, 3, 8), Reload(1) shows "8/8" and 1 spare
        /// magazine.
        /// </summary>
        public void Reload(int magAmount)
        {
            // A reload fills the active gun's magazine.
            UpdateCurrentMagCapacity(magAmount, mMagCapacity, mMagCapacity);
        }

        public void UpdateCurrentMagCapacity(int magAmount, int loadedBullets, int magCapacity)
        {
            mMagCapacity = magCapacity;
            // Shows loaded rounds over capacity, for example "3/8".
            AmmoText.text = loadedBullets + "/" + magCapacity;
            UpdateMagAmount(magAmount);
        }

        public void UpdateCurrentMineAmount(int mineAmount)
        {
            MineText.text = mineAmount.ToString();
        }

        public void UpdateMagAmount(int magAmount)
        {
            MagazineText.text = magAmount.ToString();
        }

        public void UpdateHealth(float maxHealth, float health)
        {
            // A health of 50 out of 100 gives a fill of 0.5.
            HealthFill.fillAmount = health / maxHealth;
        }
    }
}
