using System.Collections.Generic;
using UnityEngine;

namespace GARTADOR
{
    /// <summary>
    /// Starts the match: Inits the scene's players in order and activates their HUDs. Tells where
    /// each player is and shows the game's result.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;

        public GameObject Transmitter;
        public SpawnerController LootSpawnersController;
        public List<PlayerController> Players;

        public int PlayerCount
        {
            get { return Players.Count; }
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            for (int i = 0; i < Players.Count; i++)
            {
                Players[i].Init(i, Players[i].Controller);
                InGameUI.Instance.ActivatePlayerHud(i);
            }
        }

        public Vector3 GetPlayerPositionById(int playerId)
        {
            // A dead or destroyed player is near nothing.
            if (Players[playerId] == null || Players[playerId].Health <= 0)
            {
                return Vector3.positiveInfinity;
            }

            return Players[playerId].transform.position;
        }

        public void SignalGameOver(bool success)
        {
            InGameUI.Instance.SetGameResult(success);
        }
    }
}
