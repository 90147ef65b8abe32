/*
 * Routes per-player HUD updates from player code to the PlayerHud at that player's index, and
 * shows the end-of-game result text. Other scripts reach it through the static Instance, which is
 * set in Awake, so it must be awake before they call in.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARTADOR
{
    public class InGameUI : MonoBehaviour
    {
        public static InGameUI Instance;

        /// <summary>
        /// Indexed directly by PlayerID, so the list needs one entry for every player id in use; an
        /// id beyond the list throws.
        /// </summary>
        public List<PlayerHud> PlayerHuds;

        public GameObject SuccessText;
        public GameObject FailedText;
        private void Awake()
        {
            Instance = this;
        }

        public void ActivatePlayerHud(int playerId)
        {
            // The HUD receives its own id, so each HUD knows which player it shows.
            PlayerHuds[playerId].Activate(playerId);
        }

        public void OnSwitchWeapon(int playerId, WeaponType weaponType, int magAmount, int loadedBullets, int magCapacity)
        {
            Debug.Log(playerId + " " + weaponType);
            PlayerHuds[playerId].SwitchWeapon(weaponType, magAmount, loadedBullets, magCapacity);
        }

        public void OnReload(int playerId, int magAmount)
        {
            PlayerHuds[playerId].Reload(magAmount);
        }
        public void OnUpdateCurrentMagAmount(int playerId, int magAmount, int loadedBullets, int magCapacity)
        {
            PlayerHuds[playerId].UpdateCurrentMagCapacity(magAmount, loadedBullets, magCapacity);
        }

        public void OnUpdateCurrentMineAmount(int playerId, int leftMineAmount)
        {
            PlayerHuds[playerId].UpdateCurrentMineAmount(leftMineAmount);
        }

        public void OnUpdateMagAmount(int playerId, int magAmount)
        {
            PlayerHuds[playerId].UpdateMagAmount(magAmount);
        }

        public void OnUpdateHealthBar(int playerId, float maxHealth, float health)
        {
            PlayerHuds[playerId].UpdateHealth(maxHealth, health);
        }


        /// <summary>
        /// This only switches one text on and never hides either one, so a second call with the
        /// other result shows both.
        /// </summary>
        public void SetGameResult(bool success)
        {
            if(success)
            {
                SuccessText.SetActive(true);
            }
            else
            {
                FailedText.SetActive(true);
            }
        }
    }
}
