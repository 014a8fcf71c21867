/*
 * Runs a first-person player: it reads input through CnInputManager, moves a CharacterController
 * with gravity and jumping, and plays footstep, jump and landing sounds along with head bob and
 * FOV kick. Update handles looking, jump requests, landing detection and every tool or weapon the
 * player holds. FixedUpdate consumes the jump request, moves the body along the ground surface and
 * advances the footstep cycle. The ranged weapons share the hitted lock, which a shot sets and the
 * HIT_CLOSER coroutine clears after a delay set per weapon, and they call Shoot for a camera
 * raycast that damages Animal components. Jumping and sprinting read and spend stamina on the
 * Survival object found in Start, so that object and a Recoil object must exist before the first
 * Update.
 */
using System.Collections;
using UnityEngine;
using CnControls;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;
using UnityEngine.UI;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Start fetches both components with GetComponent, and these attributes make sure they are
    /// present on the object.
    /// </summary>
    [RequireComponent(typeof (CharacterController))]
    [RequireComponent(typeof (AudioSource))]
    public class FirstPersonController : MonoBehaviour
    {
        /// <summary>
        /// Current gait, rewritten by GetInput on every physics step; the serialized value only
        /// seeds the first walking-to-running comparison for the FOV kick.
        /// </summary>
        [SerializeField] private bool m_IsWalking;
        [SerializeField] private float m_WalkSpeed;
        [SerializeField] private float m_RunSpeed;
        /// <summary>
        /// Factor applied to run speed in the step cycle and head-bob rate while running; walking
        /// uses 1 in its place.
        /// </summary>
        [SerializeField] [Range(0f, 1f)] private float m_RunstepLenghten;
        [SerializeField] private float m_JumpSpeed;
        /// <summary>
        /// Downward speed set on every grounded physics step, which holds the controller against
        /// the ground between jumps.
        /// </summary>
        [SerializeField] private float m_StickToGroundForce;
        /// <summary>
        /// Scales Physics.gravity while airborne; 1 gives normal gravity.
        /// </summary>
        [SerializeField] private float m_GravityMultiplier;
        [SerializeField] private MouseLook m_MouseLook;
        [SerializeField] private bool m_UseFovKick;
        [SerializeField] private bool m_UseHeadBob;
        /// <summary>
        /// Step-cycle distance between footsteps; Start also passes it to the head bob.
        /// </summary>
        [SerializeField] private float m_StepInterval;
        [SerializeField] private AudioClip[] m_FootstepSounds;    // an array of footstep sounds that will be randomly selected from.
        [SerializeField] private AudioClip m_JumpSound;           // the sound played when character leaves the ground.
        [SerializeField] private AudioClip m_LandSound;           // the sound played when character touches back on ground.
        /// <summary>
        /// Animators whose run and walk flags GetInput drives; handAnim's speed is also slowed
        /// during jumps.
        /// </summary>
        [SerializeField] private Animator handAnim;
        [SerializeField] private Text ammoText;
        [SerializeField] private Animator weaponAnim;

        /// <summary>
        /// Thrown-spear slots used in order: each throw takes the lowest-numbered slot still set,
        /// detaches that object and clears the slot.
        /// </summary>
        [SerializeField] private GameObject spear1;
        [SerializeField] private GameObject spear2;
        [SerializeField] private GameObject spear3;
        [SerializeField] private GameObject spear4;
        [SerializeField] private GameObject spear5;
        [SerializeField] private GameObject spear6;
        [SerializeField] private GameObject spear7;
        [SerializeField] private GameObject spear8;
        [SerializeField] private GameObject spear9;
        [SerializeField] private GameObject spear10;
        [SerializeField] private GameObject spear11;
        [SerializeField] private GameObject spear12;
        [SerializeField] private GameObject spear13;
        [SerializeField] private GameObject spear14;
        [SerializeField] private GameObject spear15;
        [SerializeField] private GameObject spear16;
        [SerializeField] private GameObject spear17;
        [SerializeField] private GameObject spear18;
        [SerializeField] private GameObject spear19;
        [SerializeField] private GameObject spear20;
        [SerializeField] private GameObject spear21;

        /// <summary>
        /// The spear object most recently taken from a slot and activated.
        /// </summary>
        private GameObject spear;
        /// <summary>
        /// Muzzle flash from the latest shot; every instance is destroyed one second after it
        /// spawns.
        /// </summary>
        private GameObject muzzleObj;

        [SerializeField] private GameObject axe;
        [SerializeField] private GameObject assaultRifle;
        [SerializeField] private GameObject boneClub;
        [SerializeField] private GameObject huntingRifle;
        [SerializeField] private GameObject ironSpear;
        [SerializeField] private GameObject pickAxe;
        [SerializeField] private GameObject revolver;
        [SerializeField] private GameObject shotgun;
        [SerializeField] private GameObject stoneHatchet;
        [SerializeField] private GameObject torch;
        [SerializeField] private GameObject woodenBow;
        [SerializeField] private GameObject woodenSpear;

        [SerializeField] private FOVKick m_FovKick = new FOVKick();
        [SerializeField] private CurveControlledBob m_HeadBob = new CurveControlledBob();
        [SerializeField] private LerpControlledBob m_JumpBob = new LerpControlledBob();
        /// <summary>
        /// Handle of the running FOV kick, kept so that starting a new kick can stop the old one
        /// first.
        /// </summary>
        private Coroutine m_FovKickRoutine;
        private Camera m_Camera;
        /// <summary>
        /// Jump request latched in Update and cleared by FixedUpdate when it launches the jump.
        /// </summary>
        private bool m_Jump;
        private float m_YRotation;
        private Vector2 m_Input;
        private Vector3 m_MoveDir = Vector3.zero;
        private CharacterController m_CharacterController;
        private CollisionFlags m_CollisionFlags;
        /// <summary>
        /// Grounded state as seen by the previous Update, compared with the current one to detect
        /// landing and walking off edges.
        /// </summary>
        private bool m_PreviouslyGrounded;
        private Vector3 m_OriginalCameraPosition;
        /// <summary>
        /// Accumulated step distance; a footstep plays each time it passes m_NextStep.
        /// </summary>
        private float m_StepCycle;
        private float m_NextStep;
        /// <summary>
        /// True from takeoff in FixedUpdate until Update sees the landing.
        /// </summary>
        private bool m_Jumping;
        private AudioSource m_AudioSource;

        /// <summary>
        /// Assault rifle shots per second, giving a minimum gap of 1/15 ≈ 0.067 s between shots.
        /// </summary>
        private float fireRate = 15f;
        private Survival survival;
        private Recoil recoil;

        public GameObject muzzle;
        public GameObject impact;

        public Transform posMuzzleAssault;
        public Transform posMuzzleSniper;
        public Transform posMuzzlerevolver;
        public Transform posMuzzleShotgun;

        /// <summary>
        /// Spare magazines and loaded rounds; the label shows loaded/spare for the assault rifle
        /// and shotgun and a single count for the rifle and revolver.
        /// </summary>
        [HideInInspector] public float ammoAssaultMagazine;
        [HideInInspector] public float ammoRevolver;
        [HideInInspector] public float ammoRifle;
        [HideInInspector] public float ammoShotgunMagazine;
        [HideInInspector] public float ammoArrow;
        [HideInInspector] public float ammoAssault;
        [HideInInspector] public float ammoShotgun;

        /// <summary>
        /// Shared fire lock: the hunting rifle, revolver and shotgun refuse to fire while it is
        /// set, and HIT_CLOSER clears it.
        /// </summary>
        [HideInInspector] public bool hitted = false;
        /// <summary>
        /// Seconds the attack button has been held with the iron spear out; both spear throw paths
        /// reset it.
        /// </summary>
        private float timer = 0f;

        /// <summary>
        /// Earliest Time.time at which the assault rifle may fire again.
        /// </summary>
        private float nextTimeToFire;

        private void Start()
        {
            recoil = FindObjectOfType<Recoil>();
            hitted = false;
            m_CharacterController = GetComponent<CharacterController>();
            m_Camera = Camera.main;
            // Rest position of the camera; UpdateCameraPosition goes back to this height when not
            // bobbing.
            m_OriginalCameraPosition = m_Camera.transform.localPosition;
            // Both setups need m_Camera, so Camera.main must be found first.
            m_FovKick.Setup(m_Camera);
            m_HeadBob.Setup(m_Camera, m_StepInterval);
            m_StepCycle = 0f;
            // With the cycle at 0 this is also 0, so the first grounded step-cycle progress plays
            // a footstep.
            m_NextStep = m_StepCycle/2f;
            m_Jumping = false;
            m_AudioSource = GetComponent<AudioSource>();
			// MouseLook keeps its rotation state from these two transforms, and RotateView later
			// passes the same pair.
			m_MouseLook.Init(transform , m_Camera.transform);

            survival = FindObjectOfType<Survival>();
        }

        private void Update()
        {
            // When none of the five ranged weapons is out, the label is blanked; an active ranged
            // weapon further down rewrites it in the same frame.
            if(!assaultRifle.activeInHierarchy && !huntingRifle.activeInHierarchy && !revolver.activeInHierarchy && !shotgun.activeInHierarchy && !woodenBow.activeInHierarchy)
            {
                ammoText.text = string.Empty;
            }

            RotateView();
            // Once set, the request stays set until FixedUpdate uses it on a grounded step, so a
            // press in a frame without a physics step is not lost.
            if (!m_Jump)
            {
                // Needs more than 10 stamina, the same amount FixedUpdate spends on takeoff.
                if(CnControls.CnInputManager.GetButtonDown("Jump") && survival.stamina > 10f)
                {
                    m_Jump = true;
                }
                else
                {
                    m_Jump = false;
                }
            }

            if (m_Jumping)
            {
                // Hand animation plays at a fifth of normal speed from takeoff until landing.
                handAnim.speed = 0.2f;
            }
            else
            {
                handAnim.speed = 1f;
            }

            // Airborne in the last Update but grounded now means a landing.
            if (!m_PreviouslyGrounded && m_CharacterController.isGrounded)
            {
                StartCoroutine(m_JumpBob.DoBobCycle());
                PlayLandingSound();
                // Clearing the vertical speed discards the fall velocity gathered in the air.
                m_MoveDir.y = 0f;
                m_Jumping = false;
            }
            // Walked off an edge without jumping: the stick-to-ground speed is replaced by 0, so
            // the fall starts from rest.
            if (!m_CharacterController.isGrounded && !m_Jumping && m_PreviouslyGrounded)
            {
                m_MoveDir.y = 0f;
            }

            // Must run after both checks above, because they compare against the previous frame's
            // value.
            m_PreviouslyGrounded = m_CharacterController.isGrounded;

            // The axe, bone club, pickaxe and stone hatchet only trigger their swing animation
            // here; no raycast or damage happens in this class.
            if (axe.activeInHierarchy && CnInputManager.GetButtonDown("attack"))
            {
                axe.GetComponent<Animator>().SetTrigger("hit");
            }

            if (assaultRifle.activeInHierarchy)
            {
                ammoText.text = ammoAssault.ToString() + "/" + ammoAssaultMagazine.ToString();
                // Needs a fresh press, the fire-rate gap and a loaded round; it does not check
                // hitted, but it still sets it.
                if (CnInputManager.GetButtonDown("attack") && Time.time >= nextTimeToFire && ammoAssault > 0f)
                {
                    hitted = true;
                    AudioManager.Instance.PlaySound(AudioManager.Instance.assaultFire, 1f);
                    ammoAssault -= 1f;
                    // For example, a shot at Time.time 10 allows the next one from about 10.067.
                    nextTimeToFire = Time.time + 1f / fireRate;
                    assaultRifle.GetComponent<Animator>().SetTrigger("hit");
                    muzzleObj = Instantiate(muzzle, posMuzzleAssault.transform.position, Quaternion.identity);
                    Destroy(muzzleObj, 1f);
                    recoil.StartRecoil(10f, 10f, 3f);
                    // Range 100, damage 10.
                    Shoot(100f, 10f);
                    // With a zero delay, hitted is cleared as soon as the coroutine resumes.
                    StartCoroutine(HIT_CLOSER(0f));
                }
                // A reload needs a spare magazine, an empty gun (below 1 round) and no reload under
                // way. The magazine is taken at once, and the 30 rounds arrive 3 s later through
                // Invoke.
                if (CnInputManager.GetButtonDown("reload") && ammoAssaultMagazine > 0f && ammoAssault < 1f && !IsInvoking("ADDED_ASSAULT_AMMO"))
                {
                    ammoAssaultMagazine -= 1f;
                    assaultRifle.GetComponent<Animator>().SetTrigger("reload");
                    Invoke("ADDED_ASSAULT_AMMO", 3f);
                }
            }

            if (boneClub.activeInHierarchy && CnInputManager.GetButtonDown("attack"))
            {
                boneClub.GetComponent<Animator>().SetTrigger("hit");
            }
            if (huntingRifle.activeInHierarchy)
            {
                ammoText.text = ammoRifle.ToString();
                // The hitted lock sets this rifle's fire interval: HIT_CLOSER(1.5f) blocks another
                // shot for 1.5 s.
                if (CnInputManager.GetButtonDown("attack") && ammoRifle > 0f && hitted == false)
                {
                    hitted = true;
                    AudioManager.Instance.PlaySound(AudioManager.Instance.rifleFire, 1f);
                    ammoRifle -= 1f;
                    huntingRifle.GetComponent<Animator>().SetTrigger("hit");
                    muzzleObj = Instantiate(muzzle, posMuzzleSniper.transform.position, Quaternion.identity);
                    Destroy(muzzleObj, 1f);
                    recoil.StartRecoil(30f, 30f, 8f);
                    // Range 200, damage 50.
                    Shoot(200f, 50f);
                    StartCoroutine(HIT_CLOSER(1.5f));
                }
            }


            if (pickAxe.activeInHierarchy && CnInputManager.GetButtonDown("attack"))
            {
                pickAxe.GetComponent<Animator>().SetTrigger("hit");
            }
            if (revolver.activeInHierarchy)
            {
                ammoText.text = ammoRevolver.ToString();
                // Locked for 0.7 s after each shot; Shoot uses range 50 and damage 20.
                if (CnInputManager.GetButtonDown("attack") && ammoRevolver > 0 && hitted == false)
                {
                    hitted = true;
                    AudioManager.Instance.PlaySound(AudioManager.Instance.revolverFire, 1f);
                    ammoRevolver -= 1f;
                    revolver.GetComponent<Animator>().SetTrigger("hit");
                    muzzleObj = Instantiate(muzzle, posMuzzlerevolver.transform.position, Quaternion.identity);
                    Destroy(muzzleObj, 1f);
                    recoil.StartRecoil(10f, 10f, 8f);
                    Shoot(50f, 20f);
                    StartCoroutine(HIT_CLOSER(0.7f));
                }

            }
            if (shotgun.activeInHierarchy)
            {
                ammoText.text = ammoShotgun.ToString() + "/" + ammoShotgunMagazine.ToString();
                // Locked for 1.7 s after each shot; Shoot uses range 20 and damage 50.
                if (CnInputManager.GetButtonDown("attack") && ammoShotgun > 0 && hitted == false)
                {
                    hitted = true;
                    AudioManager.Instance.PlaySound(AudioManager.Instance.shotgunFire, 1f);
                    ammoShotgun -= 1f;
                    shotgun.GetComponent<Animator>().SetTrigger("hit");
                    muzzleObj = Instantiate(muzzle, posMuzzleShotgun.transform.position, Quaternion.identity);
                    Destroy(muzzleObj, 1f);
                    recoil.StartRecoil(20f, 20f, 8f);
                    Shoot(20f, 50f);
                    StartCoroutine(HIT_CLOSER(1.7f));
                }
                // Needs a spare magazine and an empty tube; the magazine is spent at once and
                // ADDED_SHOTGUN_AMMO then adds its shells one per second.
                if (CnInputManager.GetButtonDown("reload") && ammoShotgunMagazine > 0f && ammoShotgun < 1)
                {
                    ammoShotgunMagazine -= 1f;
                    StartCoroutine(ADDED_SHOTGUN_AMMO());
                    shotgun.GetComponent<Animator>().SetTrigger("reload");
                }
            }

            if (stoneHatchet.activeInHierarchy && CnInputManager.GetButtonDown("attack"))
            {
                stoneHatchet.GetComponent<Animator>().SetTrigger("hit");
            }

            if (ironSpear.activeInHierarchy)
            {
                // Held time only builds while the spear is out, e.g. 80 frames of 0.02 s give 1.6
                // s.
                if (CnInputManager.GetButton("attack"))
                {
                    timer += Time.deltaTime;
                }
                // The hit animation starts on the press itself, before the throw decision made on
                // release.
                if (CnInputManager.GetButtonDown("attack"))
                {
                    ironSpear.GetComponent<Animator>().SetTrigger("hit");
                }
                if (CnInputManager.GetButtonUp("attack"))
                {
                    // Holding longer than 1.3 s throws at once; a shorter press goes through
                    // IRON_SPEAR, which throws after a one-second wait.
                    if (timer > 1.3f)
                    {
                        timer = 0f;

                        ironSpear.GetComponent<Animator>().SetTrigger("throw");

                        // Calls destroy on whichever DragHandeler FindObjectOfType returns.
                        FindObjectOfType<DragHandeler>().destroy();

                        // Hides the spear held in hand; the thrown one is a separate slot object.
                        ironSpear.gameObject.SetActive(false);

                        // Setting transform.parent to null keeps the object's world position, so
                        // the spear leaves the player where it stood in the hierarchy; nulling the
                        // slot makes the next throw use the next one.
                        if (spear1 != null)
                        {
                            spear = spear1;
                            spear1.transform.parent = null;
                            spear1 = null;
                        }
                        else if (spear2 != null)
                        {
                            spear = spear2;
                            spear2.transform.parent = null;
                            spear2 = null;
                        }
                        else if (spear3 != null)
                        {
                            spear = spear3;
                            spear3.transform.parent = null;
                            spear3 = null;
                        }
                        else if (spear4 != null)
                        {
                            spear = spear4;
                            spear4.transform.parent = null;
                            spear4 = null;
                        }
                        else if (spear5 != null)
                        {
                            spear = spear5;
                            spear5.transform.parent = null;
                            spear5 = null;
                        }
                        else if (spear6 != null)
                        {
                            spear = spear6;
                            spear6.transform.parent = null;
                            spear6 = null;
                        }
                        else if (spear7 != null)
                        {
                            spear = spear7;
                            spear7.transform.parent = null;
                            spear7 = null;
                        }
                        else if (spear8 != null)
                        {
                            spear = spear8;
                            spear8.transform.parent = null;
                            spear8 = null;
                        }
                        else if (spear9 != null)
                        {
                            spear = spear9;
                            spear9.transform.parent = null;
                            spear9 = null;
                        }
                        else if (spear10 != null)
                        {
                            spear = spear10;
                            spear10.transform.parent = null;
                            spear10 = null;
                        }
                        else if (spear11 != null)
                        {
                            spear = spear11;
                            spear11.transform.parent = null;
                            spear11 = null;
                        }
                        else if (spear12 != null)
                        {
                            spear = spear12;
                            spear12.transform.parent = null;
                            spear12 = null;
                        }
                        else if (spear13 != null)
                        {
                            spear = spear13;
                            spear13.transform.parent = null;
                            spear13 = null;
                        }
                        else if (spear14 != null)
                        {
                            spear = spear14;
                            spear14.transform.parent = null;
                            spear14 = null;
                        }
                        else if (spear15 != null)
                        {
                            spear = spear15;
                            spear15.transform.parent = null;
                            spear15 = null;
                        }
                        else if (spear16 != null)
                        {
                            spear = spear16;
                            spear16.transform.parent = null;
                            spear16 = null;
                        }
                        else if (spear17 != null)
                        {
                            spear = spear17;
                            spear17.transform.parent = null;
                            spear17 = null;
                        }
                        else if (spear18 != null)
                        {
                            spear = spear18;
                            spear18.transform.parent = null;
                            spear18 = null;
                        }
                        else if (spear19 != null)
                        {
                            spear = spear19;
                            spear19.transform.parent = null;
                            spear19 = null;
                        }
                        else if (spear20 != null)
                        {
                            spear = spear20;
                            spear20.transform.parent = null;
                            spear20 = null;
                        }
                        else if (spear21 != null)
                        {
                            spear = spear21;
                            spear21.transform.parent = null;
                            spear21 = null;
                        }

                        // Shows the detached slot object.
                        spear.gameObject.SetActive(true);



                    }
                    else
                    { 
                        StartCoroutine(IRON_SPEAR());
                    }
                }
            }
        }

        /// <summary>
        /// Delayed throw for short presses: it resets timer at once and then throws after one
        /// second. It takes spears in the same slot order as the immediate throw, but also renames
        /// slots 3, 6, 9, 12, 15, 18 and 21 to Broken Spear when it throws them.
        /// </summary>
        IEnumerator IRON_SPEAR()
        {
            timer = 0f;
            yield return new WaitForSeconds(1f);
            ironSpear.GetComponent<Animator>().SetTrigger("throw");

            FindObjectOfType<DragHandeler>().destroy();

            ironSpear.gameObject.SetActive(false);

            if (spear1 != null)
            {
                spear = spear1;
                spear1.transform.parent = null;
                spear1 = null;
            }
            else if (spear2 != null)
            {
                spear = spear2;
                spear2.transform.parent = null;
                spear2 = null;
            }
            else if (spear3 != null)
            {
                spear = spear3;
                spear3.transform.parent = null;
                spear3.transform.name = "Broken Spear";
                spear3 = null;
            }
            else if (spear4 != null)
            {
                spear = spear4;
                spear4.transform.parent = null;
                spear4 = null;
            }
            else if (spear5 != null)
            {
                spear = spear5;
                spear5.transform.parent = null;
                spear5 = null;
            }
            else if (spear6 != null)
            {
                spear = spear6;
                spear6.transform.parent = null;
                spear6.transform.name = "Broken Spear";
                spear6 = null;
            }
            else if (spear7 != null)
            {
                spear = spear7;
                spear7.transform.parent = null;
                spear7 = null;
            }
            else if (spear8 != null)
            {
                spear = spear8;
                spear8.transform.parent = null;
                spear8 = null;
            }
            else if (spear9 != null)
            {
                spear = spear9;
                spear9.transform.parent = null;
                spear9.transform.name = "Broken Spear";
                spear9 = null;
            }
            else if (spear10 != null)
            {
                spear = spear10;
                spear10.transform.parent = null;
                spear10 = null;
            }
            else if (spear11 != null)
            {
                spear = spear11;
                spear11.transform.parent = null;
                spear11 = null;
            }
            else if (spear12 != null)
            {
                spear = spear12;
                spear12.transform.parent = null;
                spear12.transform.name = "Broken Spear";
                spear12 = null;
            }
            else if (spear13 != null)
            {
                spear = spear13;
                spear13.transform.parent = null;
                spear13 = null;
            }
            else if (spear14 != null)
            {
                spear = spear14;
                spear14.transform.parent = null;
                spear14 = null;
            }
            else if (spear15 != null)
            {
                spear = spear15;
                spear15.transform.parent = null;
                spear15.transform.name = "Broken Spear";
                spear15 = null;
            }
            else if (spear16 != null)
            {
                spear = spear16;
                spear16.transform.parent = null;
                spear16 = null;
            }
            else if (spear17 != null)
            {
                spear = spear17;
                spear17.transform.parent = null;
                spear17 = null;
            }
            else if (spear18 != null)
            {
                spear = spear18;
                spear18.transform.parent = null;
                spear18.transform.name = "Broken Spear";
                spear18 = null;
            }
            else if (spear19 != null)
            {
                spear = spear19;
                spear19.transform.parent = null;
                spear19 = null;
            }
            else if (spear20 != null)
            {
                spear = spear20;
                spear20.transform.parent = null;
                spear20 = null;
            }
            else if (spear21 != null)
            {
                spear = spear21;
                spear21.transform.parent = null;
                spear21.transform.name = "Broken Spear";
                spear21 = null;
            }

            spear.gameObject.SetActive(true);
        }

        /// <summary>
        /// Releases the shared fire lock after closeTime seconds. If coroutines overlap, whichever
        /// finishes first clears the lock.
        /// </summary>
        IEnumerator HIT_CLOSER(float closeTime)
        {
            yield return new WaitForSeconds(closeTime);
            hitted = false;
        }

        /// <summary>
        /// Run by Invoke three seconds after an assault reload; while it is pending, IsInvoking
        /// blocks another reload in Update.
        /// </summary>
        void ADDED_ASSAULT_AMMO()
        {
            // Drops any other pending call of this name, so only one 30-round refill lands.
            CancelInvoke("ADDED_ASSAULT_AMMO");
            ammoAssault += 30f;
        }

        /// <summary>
        /// Refills the shotgun one shell per second, six in total, so an empty tube holds 6 after
        /// six seconds.
        /// </summary>
        IEnumerator ADDED_SHOTGUN_AMMO()
        {
            yield return new WaitForSeconds(1f);
            ammoShotgun += 1f;
            yield return new WaitForSeconds(1f);
            ammoShotgun += 1f;
            yield return new WaitForSeconds(1f);
            ammoShotgun += 1f;
            yield return new WaitForSeconds(1f);
            ammoShotgun += 1f;
            yield return new WaitForSeconds(1f);
            ammoShotgun += 1f;
            yield return new WaitForSeconds(1f);
            ammoShotgun += 1f;
        }

        private void PlayLandingSound()
        {
            m_AudioSource.clip = m_LandSound;
            m_AudioSource.Play();
            // Pushes the next footstep half a step-cycle unit ahead of the current position.
            m_NextStep = m_StepCycle + .5f;
        }


        private void FixedUpdate()
        {
            float speed;
            // GetInput also fills m_Input and updates m_IsWalking, which the rest of this step
            // reads.
            GetInput(out speed);
            // always move along the camera forward as it is the direction that it being aimed at
            Vector3 desiredMove = transform.forward*m_Input.y + transform.right*m_Input.x;

            // get a normal for the surface that is being touched to move along it
            RaycastHit hitInfo;
            // Sweeps a sphere of the controller's radius down over half its height to find the
            // surface below.
            Physics.SphereCast(transform.position, m_CharacterController.radius, Vector3.down, out hitInfo,
                               m_CharacterController.height/2f);
            // Projecting onto the surface keeps the move along slopes; normalizing makes the move
            // length come from speed alone, not from how far the stick is pushed.
            desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;

            m_MoveDir.x = desiredMove.x*speed;
            m_MoveDir.z = desiredMove.z*speed;


            if (m_CharacterController.isGrounded)
            {
                // Replaced just below if a jump was requested.
                m_MoveDir.y = -m_StickToGroundForce;

                if (m_Jump)
                {
                    m_MoveDir.y = m_JumpSpeed;
                    PlayJumpSound();
                    m_Jump = false;
                    m_Jumping = true;
                    // Jump cost, matching the above-10 stamina check in Update.
                    survival.stamina -= 10f;
                }


            }
            else
            {
                // Integrates gravity into the velocity, e.g. -9.81 × 2 × 0.02 ≈ -0.39 added to y
                // on each fixed step.
                m_MoveDir += Physics.gravity*m_GravityMultiplier*Time.fixedDeltaTime;
            }
            // Move takes a displacement, hence the multiply by the step time; the returned flags
            // feed OnControllerColliderHit.
            m_CollisionFlags = m_CharacterController.Move(m_MoveDir*Time.fixedDeltaTime);

            ProgressStepCycle(speed);
            UpdateCameraPosition(speed);
        }

        private void PlayJumpSound()
        {
            m_AudioSource.clip = m_JumpSound;
            m_AudioSource.Play();
        }


        private void ProgressStepCycle(float speed)
        {
            // The cycle only grows with both real velocity and nonzero input, so being pushed or
            // sliding without input plays no footsteps.
            if (m_CharacterController.velocity.sqrMagnitude > 0 && (m_Input.x != 0 || m_Input.y != 0))
            {
                // For example, walking at 5 with velocity 5 and a 0.02 s step adds (5 + 5) × 0.02
                // = 0.2, so an interval of 5 gives a footstep every 25 steps.
                m_StepCycle += (m_CharacterController.velocity.magnitude + (speed * (m_IsWalking ? 1f : m_RunstepLenghten)))*
                             Time.fixedDeltaTime;
            }

            if (!(m_StepCycle > m_NextStep))
            {
                return;
            }

            // The next footstep is due one interval past the current position, not past the old
            // threshold.
            m_NextStep = m_StepCycle + m_StepInterval;

            PlayFootStepAudio();
        }


        private void PlayFootStepAudio()
        {
            // Airborne steps advance the cycle but play no sound.
            if (!m_CharacterController.isGrounded)
            {
                return;
            }
            // pick & play a random footstep sound from the array,
            // excluding sound at index 0
            int n = Random.Range(1, m_FootstepSounds.Length);
            m_AudioSource.clip = m_FootstepSounds[n];
            m_AudioSource.PlayOneShot(m_AudioSource.clip);
            // move picked sound to index 0 so it's not picked next time
            m_FootstepSounds[n] = m_FootstepSounds[0];
            // Index 0 holds the last clip played, which the random pick from 1 up to Length - 1
            // skips.
            m_FootstepSounds[0] = m_AudioSource.clip;
        }


        private void UpdateCameraPosition(float speed)
        {
            // With head bob off, the camera is never moved here, and the jump bob offset is not
            // applied either.
            if (!m_UseHeadBob)
            {
                return;
            }
            Vector3 newCameraPosition;
            if (m_CharacterController.velocity.magnitude > 0 && m_CharacterController.isGrounded)
            {
                // The bob rate uses the same velocity-plus-speed term as the step cycle, so
                // bobbing keeps pace with the footsteps.
                m_Camera.transform.localPosition =
                    m_HeadBob.DoHeadBob(m_CharacterController.velocity.magnitude +
                                      (speed*(m_IsWalking ? 1f : m_RunstepLenghten)));
                newCameraPosition = m_Camera.transform.localPosition;
                // Subtracts the landing dip from the bobbed height.
                newCameraPosition.y = m_Camera.transform.localPosition.y - m_JumpBob.Offset();
            }
            else
            {
                newCameraPosition = m_Camera.transform.localPosition;
                // Away from bobbing, the height returns to the rest position minus any landing
                // dip, and the horizontal offset is left as it is.
                newCameraPosition.y = m_OriginalCameraPosition.y - m_JumpBob.Offset();
            }
            m_Camera.transform.localPosition = newCameraPosition;
            
        }


        private void GetInput(out float speed)
        {
            // Read input
            float horizontal = CnInputManager.GetAxis("Horizontal");
            float vertical = CnInputManager.GetAxis("Vertical");

            bool waswalking = m_IsWalking;

            // Sprinting needs the button held and more than 1 stamina; otherwise the gait falls
            // back to walking.
            if (CnInputManager.GetButton("sprint"))
            {
                if(survival.stamina > 1f)
                {
                    m_IsWalking = false;
                }
                else
                {
                    m_IsWalking = true;
                }
            }
            else
            {
                m_IsWalking = true;
            }

            // Running sets both animators to run; this branch is reached only when stamina was
            // above 1 in this call.
            if (m_IsWalking == false)
            {
                if (survival.stamina > 1f)
                {
                    handAnim.SetBool("run", true);
                    handAnim.SetBool("walk", false);
                    weaponAnim.SetBool("run", true);
                    weaponAnim.SetBool("walk", false);
                }
            }
            else
            {
                // While walking and nearly still, the run and walk flags of both animators are
                // cleared.
                if (GetComponent<CharacterController>().velocity.magnitude < 0.1f)
                {
                    handAnim.SetBool("run", false);
                    handAnim.SetBool("walk", false);
                    weaponAnim.SetBool("run", false);
                    weaponAnim.SetBool("walk", false);
                }
                else
                {
                    handAnim.SetBool("run", false);
                    handAnim.SetBool("walk", true);
                    weaponAnim.SetBool("run", false);
                    weaponAnim.SetBool("walk", true);
                }            
            }

            // Chosen after the gait is settled, so running out of stamina drops to walk speed in
            // the same step.
            speed = m_IsWalking ? m_WalkSpeed : m_RunSpeed;
            m_Input = new Vector2(horizontal, vertical);

            // normalize input if it exceeds 1 in combined length:
            if (m_Input.sqrMagnitude > 1)
            {
                // For example, full diagonal input (1, 1) becomes about (0.707, 0.707), so
                // diagonal moves are no faster.
                m_Input.Normalize();
            }


            // handle speed change to give an fov kick
            // only if the player is going to a run, is running and the fovkick is to be used
            if (m_IsWalking != waswalking && m_UseFovKick && m_CharacterController.velocity.sqrMagnitude > 0)
            {
                // Stops a kick still in progress so two kicks do not drive the FOV at once.
                if (m_FovKickRoutine != null)
                {
                    StopCoroutine(m_FovKickRoutine);
                }
                // Kicks up on switching to a run and back down on switching to a walk.
                m_FovKickRoutine = StartCoroutine(!m_IsWalking ? m_FovKick.FOVKickUp() : m_FovKick.FOVKickDown());
            }
        }

        /// <summary>
        /// Hit-scan shot from the camera along its forward axis, limited to range.
        /// </summary>
        private void Shoot(float range, float damage)
        {
            RaycastHit hit;
            if (Physics.Raycast(m_Camera.transform.position, m_Camera.transform.forward, out hit, range))
            {
                Animal target = hit.transform.GetComponent<Animal>();
                // Only objects with an Animal on the hit transform take damage; any other hit
                // still gets an impact effect.
                if (target != null)
                {
                    target.TakeDamage(damage);
                }

                // The impact effect faces out from the surface and is removed after 1.4 s.
                GameObject impactObj = Instantiate(impact, hit.point, Quaternion.LookRotation(hit.normal));
                Destroy(impactObj, 1.4f);
            }
        }

        private void RotateView()
        {
			// Turns the body for yaw and the camera for pitch, using the transforms given in Init.
			m_MouseLook.LookRotation (transform, m_Camera.transform);
        }


        private void OnControllerColliderHit(ControllerColliderHit hit)
        {
            // Pushes loose rigidbodies the controller walks into.
            Rigidbody body = hit.collider.attachedRigidbody;
            //dont move the rigidbody if the character is on top of it
            if (m_CollisionFlags == CollisionFlags.Below)
            {
                return;
            }

            // Static colliders and kinematic bodies are not pushed.
            if (body == null || body.isKinematic)
            {
                return;
            }
            // The impulse is a tenth of the controller's velocity, e.g. 5 m/s forward gives 0.5 at
            // the contact point.
            body.AddForceAtPosition(m_CharacterController.velocity*0.1f, hit.point, ForceMode.Impulse);
        }
    }
}
