/*
 * Drives one player: it reads keyboard and mouse or a numbered joystick each frame into flags, and
 * FixedUpdate then applies movement force, turning and firing from those flags. Guns are the
 * Projectiles array indexed by mActiveGun. Firing drains the current magazine, and an empty
 * magazine with spares left starts a timed reload coroutine. Health, weapon and ammo changes are
 * pushed to InGameUI by PlayerID, and the action button charges the tagged transmitter when the
 * player is close. Init sets the id, controller, colour and first HUD state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GARTADOR
{
    public class PlayerController : MonoBehaviour
    {
        public const float MaxHealth = 100;

        public float Health;
        public float MovementSpeed;
        public float MaxVelocity;
        public Color[] PlayerColors;
        public int PlayerID;
        /// <summary>
        /// Keyboard players keep -1. Joystick players get 1, 2 and so on from the shared counter,
        /// and that number is the suffix of their input axis names.
        /// </summary>
        public int JoyStickID;
        /// <summary>
        /// Static, so it is shared by every player and never reset here; the first joystick player
        /// gets 1.
        /// </summary>
        private static int JoyStickIdCounter = 0;

        public ControllerType Controller;

        public Transform MuzzleTrans;
        public Transform ShellExaust;

        /// <summary>
        /// One entry per weapon. The index is also the WeaponType value sent to the HUD and picks
        /// the fire sound.
        /// </summary>
        public Projectile[] Projectiles;

        private Renderer mRenderer;
        private Rigidbody mRigidbody;

        private Vector3 mVelocity;
        private Vector3 mAimVector;

        private bool mHasMovement;
        private bool mHasAim;
        private bool mFire;

        private float mRotTimer;

        private bool mIsDead;

        private Camera mMainCam;

        private int mActiveGun;

        private float mFireTimer;

        private Damagable mDamagable;

        /// <summary>
        /// Set when a reload should start; Update turns it into a coroutine on its next check.
        /// </summary>
        private bool mReloadRequest;

        public TransmitterController transmitterCtrl;

        public AudioClip M1Sfx;
        public AudioClip M2Sfx;
        public AudioClip HitFleshSfx;

        private AudioSource mAudioSource;

        /// <summary>
        /// True while ReloadRequestRoutine runs, so the automatic empty-magazine request isn't
        /// raised again.
        /// </summary>
        private bool mOnReload;

        void Awake()
        {
            mRenderer = GetComponent<Renderer>();
            mRigidbody = GetComponent<Rigidbody>();
            mMainCam = Camera.main;

            mDamagable = GetComponent<Damagable>();
            // Damage from the Damagable goes through GiveDamage, so hits follow the same death and
            // HUD path.
            mDamagable.OnDamageTaken = GiveDamage;

            mAudioSource = GetComponent<AudioSource>();

            // The scene needs an object tagged "Tmc" that carries a TransmitterController;
            // ActionPressed measures distance to it.
            transmitterCtrl = GameObject.FindGameObjectWithTag("Tmc").GetComponent<TransmitterController>();
        }

        private void Start()
        {
            mIsDead = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (mIsDead)
            {
                return;
            }

            // Falling below y = -5 deals 1000 damage, far more than MaxHealth of 100, so it kills
            // from any health that GiveHealth can reach.
            if (transform.position.y < -5f)
            {
                GiveDamage(1000);
            }

            

            if (Controller == ControllerType.Keyboard)
            {
                ControllerUpdate("Horizontal_K", "Vertical_K", "AimHorizontal_M",
                    "AimVertical_M", "Fire_K", "S_K", "Action_K");
            }
            else if (Controller == ControllerType.Joystick)
            {
                ControllerUpdate("Horizontal_" + JoyStickID, "Vertical_" + JoyStickID, "AimHorizontal_" + JoyStickID,
                    "AimVertical_" + JoyStickID, "Fire_" + JoyStickID, "Switch_" + JoyStickID, "Action_" + JoyStickID);
            }

            if (mReloadRequest)
            {
                // Starts a reload for the gun that is active now. Clearing the flag makes each
                // request start only one coroutine.
                StartCoroutine(ReloadRequestRoutine(mActiveGun));
                mReloadRequest = false;
            }
            else if(!mOnReload && Projectiles[mActiveGun].CurrentMagazine == 0 && Projectiles[mActiveGun].MagazineAmount > 0)
            {
                mReloadRequest = true;
            }
        }

        private void FixedUpdate()
        {
            if(mIsDead)
            {
                return;
            }

            if (mHasMovement)
            {
                mRigidbody.AddForce(mVelocity);
                // The clamp runs after the force, so speed never exceeds MaxVelocity whatever
                // MovementSpeed is.
                mRigidbody.velocity = Vector3.ClampMagnitude(mRigidbody.velocity, MaxVelocity);
            }

            if(mHasAim)
            {
                Quaternion newRot = Quaternion.LookRotation(mAimVector);
                // Example: at 60 frames per second, mRotTimer is about 0.17 right after a fresh
                // aim, so each step closes about a sixth of the remaining angle. Lerp clamps the
                // fraction at 1.
                transform.rotation = Quaternion.Lerp(transform.rotation, newRot, mRotTimer);
            }

            if(mFire)
            {
                // The timer restarts whenever the cooldown has passed, even when the magazine is
                // empty, so shots always wait out the cooldown.
                if (mFireTimer > Projectiles[mActiveGun].RapidFireCooldown)
                {
                    if (Projectiles[mActiveGun].CurrentMagazine > 0)
                    {
                        Fire();
                    }

                    mFireTimer = 0.0f;
                }

                // Cleared so one read of input fires at most one shot; ControllerUpdate sets it
                // again from input.
                mFire = false;
            }
        }


        public void Init(int playerId, ControllerType controller)
        {
            PlayerID = playerId;
            Controller = controller;
            JoyStickID = -1;

            if (controller == ControllerType.Joystick)
            {
                JoyStickID = GetNextJoyStickId();
            }

            DetermineColor();

            // Sends the starting gun (index 0 unless set) to the HUD, so ammo shows from the
            // start.
            InGameUI.Instance.OnSwitchWeapon(PlayerID, (WeaponType)mActiveGun, Projectiles[mActiveGun].MagazineAmount, 
                Projectiles[mActiveGun].CurrentMagazine, Projectiles[mActiveGun].MaxMagazine);
        }

        public void GiveDamage(float damage)
        {
            if(mIsDead)
            {
                return;
            }

            Health -= damage;
            mAudioSource.PlayOneShot(HitFleshSfx);

            // Death comes once health runs out: a hit that leaves exactly 0 kills too.
            if(Health <= 0)
            {
                Health = 0;
                // The coroutine sets mIsDead before its first yield, so further hits in the same
                // frame return early.
                StartCoroutine(StartDeathAnimation());
            }

            InGameUI.Instance.OnUpdateHealthBar(PlayerID, MaxHealth, Health);
        }


        public void GiveHealth(float health)
        {
            Health += health;

            if (Health > MaxHealth)
            {
                Health = MaxHealth;
            }

            InGameUI.Instance.OnUpdateHealthBar(PlayerID, MaxHealth, Health);

        }

        /// <summary>
        /// A reload needs 3 seconds of unbroken time with reloadGunId selected. While another gun
        /// is active, t is reset every frame, so switching away restarts the wait.
        /// </summary>
        IEnumerator ReloadRequestRoutine(int reloadGunId)
        {
            mOnReload = true;

            float t = 0.0f;

            while (t < 3.0f)
            {
                if(reloadGunId != mActiveGun)
                {
                    t = 0;
                }

                t += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            // Checked again after the wait. The magazine is refilled to MaxMagazine and one whole
            // spare is used, whatever was left in the magazine.
            if(Projectiles[reloadGunId].MagazineAmount > 0)
            {
                Projectiles[reloadGunId].CurrentMagazine = Projectiles[reloadGunId].MaxMagazine;
                Projectiles[reloadGunId].MagazineAmount -= 1;

                InGameUI.Instance.OnReload(PlayerID, Projectiles[reloadGunId].MagazineAmount);
            }

            mOnReload = false;
            
        }

        private void ControllerUpdate(string movementXAxis, string movementYAxis,
            string aimXAxis, string aimYAxis, string fire, string switchKey, string actionKey)
        {

            float x =  Input.GetAxis(movementXAxis) * MovementSpeed;
            float y =  Input.GetAxis(movementYAxis) * MovementSpeed;
            mVelocity = new Vector3(x, 0, y);
            // Movement and fire flags are rebuilt from zero each frame, so releasing the input
            // stops them.
            mHasMovement = false;
            mFire = false;

            if (mVelocity.sqrMagnitude > 0)
            {
                mHasMovement = true;
            }


            if (Controller == ControllerType.Joystick)
            {
                x = Input.GetAxis(aimXAxis);
                y = Input.GetAxis(aimYAxis);

                // The trigger is read as an axis; values above 0.1 count as pressed.
                mFire = Input.GetAxis(fire) > 0.1f;

                mAimVector = new Vector3(x, 0, y);
                // When the stick is released, mHasAim goes false and the player keeps facing the
                // current way.
                mHasAim = false;

                if (mAimVector.sqrMagnitude > 0)
                {
                    mHasAim = true;
                    mRotTimer = 0;
                }
            }
            else if (Controller == ControllerType.Keyboard)
            {
                mFire = Input.GetButton(fire);

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                // Aims at whatever collider the mouse ray hits, flattened onto the XZ plane. If
                // nothing is hit, the previous aim and mHasAim stay as they were.
                if (Physics.Raycast(ray, out hit))
                {
                    mAimVector = hit.point - transform.position;
                    mAimVector = new Vector3(mAimVector.x, 0, mAimVector.z);
                    mHasAim = true;
                    mRotTimer = 0;
                }

            }

            if(Input.GetButtonDown(switchKey))
            {
                CycleGun();
            }

            if(Input.GetButtonDown(actionKey))
            {
                ActionPressed();
            }

            // Both timers grow by frame time. Example: at 60 frames per second, mRotTimer grows by
            // about 0.17 per frame.
            mRotTimer += Time.deltaTime * 10;
            mFireTimer += Time.deltaTime;
        }

        private void DetermineColor()
        {
            mRenderer.material.color = PlayerColors[PlayerID];
        }

        /// <summary>
        /// Turns off collision and physics, marks the player dead, sinks the body 1 unit per second
        /// for 4 seconds (about 4 units), then destroys the object.
        /// </summary>
        IEnumerator StartDeathAnimation()
        {
            GetComponent<Collider>().enabled = false;
            mRigidbody.isKinematic = true;
            mIsDead = true;

            float t = 0;

            while(t < 4f)
            {
                transform.position -= Vector3.up * Time.deltaTime * 1;
                t += Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }

            Destroy(gameObject);
        }

        private int GetNextJoyStickId()
        {
            JoyStickIdCounter += 1;
            return JoyStickIdCounter;
        }

        private void ActionPressed()
        {

            // Each press within 5 units adds 0.2 charge; Charge ignores it while the transmitter
            // is inactive or in its loot phase.
            if(Vector3.Distance(transmitterCtrl.transform.position, transform.position) < 5.0f)
            {
                transmitterCtrl.Charge(0.2f);
            }

        }

        public void CycleGun()
        {
            // Clears fire so a held trigger doesn't shoot the new gun in the same step.
            mFire = false;
            mActiveGun += 1;

            // Wraps to the first gun, e.g. with 2 guns, index 1 goes back to 0.
            if(mActiveGun >= Projectiles.Length)
            {
                mActiveGun = 0;
            }

            InGameUI.Instance.OnSwitchWeapon(PlayerID, (WeaponType)mActiveGun, Projectiles[mActiveGun].MagazineAmount,
               Projectiles[mActiveGun].CurrentMagazine, Projectiles[mActiveGun].MaxMagazine);
        }

        private void Fire()
        {
            Projectile p = Projectiles[mActiveGun];
            // The muzzle flash is parented to the muzzle so it follows the player. Every spawned
            // object gets a -90 degree yaw on top of the transform's rotation.
            Instantiate(p.MuzzleFlarePrefab, MuzzleTrans.position,
                            MuzzleTrans.rotation * Quaternion.Euler(0, -90, 0), MuzzleTrans);

            if (p.HasShells)
            {
                Instantiate(p.ShellPrefab, ShellExaust.position, 
                    ShellExaust.rotation * Quaternion.Euler(0, -90, 0)
                    );
            }

            GameObject obj = Instantiate(p.ProjectilePrefab, MuzzleTrans.position,
                            MuzzleTrans.rotation * Quaternion.Euler(0, -90, 0));
            
            Rigidbody prb = obj.GetComponent<Rigidbody>();
            // Spread shifts world X either way, by up to SpreadAmount.
            Vector3 spreadPush = MuzzleTrans.forward + new Vector3(Random.Range(-p.SpreadAmount, p.SpreadAmount), 0, 0);
            // The force is (forward + spread) times Power, e.g. forward (0,0,1), spread 0.1 and
            // Power 500 give (50,0,500).
            prb.AddForce(spreadPush * p.Power);

            Projectiles[mActiveGun].CurrentMagazine--;

            // Requests the reload right away instead of waiting for Update's empty check.
            if (Projectiles[mActiveGun].CurrentMagazine <= 0 && Projectiles[mActiveGun].MagazineAmount > 0)
            {
                mReloadRequest = true;
            }

            InGameUI.Instance.OnUpdateCurrentMagAmount(PlayerID, Projectiles[mActiveGun].MagazineAmount, 
                Projectiles[mActiveGun].CurrentMagazine, Projectiles[mActiveGun].MaxMagazine);

            // Only guns 0 and 1 have a fire sound.
            if(mActiveGun == 0)
            {
                mAudioSource.PlayOneShot(M1Sfx);
            }
            else if(mActiveGun == 1)
            {
                mAudioSource.PlayOneShot(M2Sfx);
            }

        }


        public void AddAmmo(int ammoID)
        {
            Projectiles[ammoID].MagazineAmount += 1;

            // The HUD shows only the active gun's count. Other guns' counts appear when CycleGun
            // switches to them.
            if(mActiveGun == ammoID)
            {
                InGameUI.Instance.OnUpdateMagAmount(PlayerID, Projectiles[mActiveGun].MagazineAmount);
            }
        }

    }
}
