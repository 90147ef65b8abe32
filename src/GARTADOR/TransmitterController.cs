/*
 * Runs the objective. A level bar drains over time and players fill it through Charge, a health
 * bar ends the game when emptied, and the object glows when a player is near. A full bar pauses
 * draining and charging for a loot phase, then moves to the next bar and triggers spawning; after
 * the last bar it reports success to GameManager. Losing all health sinks the object and reports
 * failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GARTADOR
{
    public class TransmitterController : MonoBehaviour
    {
        public bool IsActive;
        public bool TransmissionCompleted;
        public bool InLootAction;
        public float LootActionTime;

        public Damagable damagable;

        public float InitalHealth;
        public HealthBar CurrentHealthBar;
        
        public int MaxLevel;
        public int CurrentLevel;

        public List<TransmitterLevelBar> TransmitterLevelBars;
        public TransmitterLevelBar CurrentTransmitterLevelBar;

        public GameObject BigExplosion;

        public float ConsumeRate;

        public Animator CurrentAnimator;

        public bool IsCharging;

        public bool IsFocussed;
        public Material DefaultMat;
        public Material FocusMat;
        public GameObject FocusParticle;

        public GameObject LootActionPack;

        public float chargeFxTime;
        public float dis;
        #region CORE

        void Start()
        {
            Init();

            damagable.OnDamageTaken = TakeDamage;
        }

        private void Init()
        {
            IsActive = true;
            CurrentHealthBar.Init(InitalHealth);
            // One level per bar in the list. CurrentLevel is 1-based, so the bar index is
            // CurrentLevel - 1.
            MaxLevel = TransmitterLevelBars.Count;
            CurrentLevel = 1;
            CurrentTransmitterLevelBar = TransmitterLevelBars[CurrentLevel - 1];
            CurrentTransmitterLevelBar.Init(CurrentLevel);
            InLootAction = false;

            // Consume runs every 0.3 s from the start; CancelInvoke in DestroyTransmitter stops
            // it.
            InvokeRepeating("Consume", 0f, 0.3f);
        }

        private void OnLevelUp()
        {
            // While InLootAction is set, Consume and Charge return early, so the full bar neither
            // drains nor triggers OnLevelUp again during the pause.
            InLootAction = true;
            LootActionPack.SetActive(true);

            Invoke("LevelUp", LootActionTime + 0.1f);
        }

        private void LevelUp()
        {
            // Once the transmission is complete, a later full bar ends here, and InLootAction and
            // the pack stay on.
            if (TransmissionCompleted)
            {
                Debug.Log("TransmissionCompleted");
                return;
            }

            LootActionPack.SetActive(false);

            if (CurrentLevel < MaxLevel)
            {
                CurrentLevel += 1;
                CurrentTransmitterLevelBar = TransmitterLevelBars[CurrentLevel - 1];
                CurrentTransmitterLevelBar.Init(CurrentLevel);

                //signal spawners
                GameManager.instance.LootSpawnersController.StartSpawning();
            }
            else
            {
                // Reached on a full bar at MaxLevel. InLootAction is still cleared below, so the
                // bar drains again.
                OnTransmissionEnd();
            }

            InLootAction = false;
        }

        #endregion

        #region HEALTH

        public void TakeDamage(float damage)
        {
            CurrentHealthBar.UpdateHealth(-damage);

            // The IsActive check makes destruction happen once, even if more damage arrives while
            // the object sinks.
            if (IsActive && !CurrentHealthBar.IsAlive)
            {
                DestroyTransmitter();
            }
        }

        public void GiveHealth(float health)
        {
            CurrentHealthBar.UpdateHealth(health);
        }

        #endregion

        #region DESTROY

        private void DestroyTransmitter()
        {
            IsActive = false;
            // Cancels any pending LevelUp as well as Consume.
            CancelInvoke();
            StartCoroutine(DestroyRoutine());
        }

        IEnumerator DestroyRoutine()
        {
            // Unparented so the explosion stays in place and visible while the transmitter sinks
            // and is deactivated.
            BigExplosion.transform.SetParent(null);
            BigExplosion.SetActive(true);
            GetComponent<AudioSource>().Play();

            float t = 0;

            while (t < 4f)
            {
                // Sinks 0.5 units per second for 4 seconds, about 2 units, before failure is
                // reported.
                transform.position -= Vector3.up * Time.deltaTime * 0.5f;
                t += Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }

            gameObject.SetActive(false);
            GameManager.instance.SignalGameOver(false);
        }

        #endregion
        #region transmission and parry

        private void OnTransmissionEnd()
        {
            GetComponent<AudioSource>().Play();
            TransmissionCompleted = true;
            GameManager.instance.SignalGameOver(true);
        }

        private float GetConsumeAmount()
        {
            // The drain grows with level, e.g. level 3 with ConsumeRate 0.5 removes 1.5 per 0.3 s
            // tick, or 5 per second.
            return CurrentLevel * ConsumeRate;
        }

        private void Consume()
        {
            if (!IsActive || InLootAction)
            {
                return;
            }

            UpdateCurrentTransmitterLevelBar(-GetConsumeAmount());
        }

        public void Charge(float amount)
        {
            if (!IsActive || InLootAction)
            {
                return;
            }

            UpdateCurrentTransmitterLevelBar(amount);
            // Keeps the charging particle and animation on for 2 seconds after the last charge.
            chargeFxTime = 2;
        }

        void Update()
        {
            if (chargeFxTime > 0)
            {
                FocusParticle.SetActive(true);
                CurrentAnimator.SetBool("IsCharging", true);
            }
            else
            {
                FocusParticle.SetActive(false);
                CurrentAnimator.SetBool("IsCharging", false);
            }

            chargeFxTime -= Time.deltaTime;

            // Focuses if any player is under 5 units away; the loop returns at the first such
            // player.
            for (int i = 0; i < GameManager.instance.PlayerCount; i++)
            {
                if (Vector3.Distance(transform.position, GameManager.instance.GetPlayerPositionById(i)) < 5.0f)
                {
                    Focus();
                    return;
                }
            }

            Unfocus();
        }

        private void Focus()
        {
            // Swaps the material only when the state changes, not every frame.
            if (IsFocussed)
            {
                return;
            }

            IsFocussed = true;
            mRenderer.material = FocusMat;
        }

        private void Unfocus()
        {
            if (!IsFocussed)
            {
                return;
            }

            IsFocussed = false;
            mRenderer.material = DefaultMat;
        }

        public MeshRenderer mRenderer;
        #endregion
        #region TransmitterBar

        private void UpdateCurrentTransmitterLevelBar(float amount)
        {
            CurrentTransmitterLevelBar.UpdateBar(amount);

            if (CurrentTransmitterLevelBar.IsFull)
            {
                OnLevelUp();
            }
        }

        #endregion
    }
}
