/*
 * Drives a bear enemy that patrols between random points, charges the player when they come close
 * or when it is hurt, and then runs a six-round swipe minigame. Update reads the Animal's health
 * and the player's distance each frame to choose between Idle patrol and Attack. Attack chases
 * with the NavMeshAgent and, within 4 units, switches to the damage camera, disables the
 * FirstPersonController and starts FIGHT_TIME and COMBAT_SYSTEM. COMBAT_SYSTEM shows one arrow per
 * round while Update compares swipes with the expected direction and keeps a tally in
 * mistakeCount. END_COMBAT turns that tally into Survival losses or damage to the bear, sends the
 * bear away, and calls Start again to reset the encounter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Of these states, Update acts only on Idle and Attack.
/// </summary>
public enum myEnum {Idle,  Attack, Walk,Run,Running,FindToClimb,Die};
public class Bear : MonoBehaviour {

    /// <summary>
    /// Blurred after a missed or wrong round and cleared again when the next round's arrow appears.
    /// </summary>
    public UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette;
    public GameObject endGamePanel;
    
    /// <summary>
    /// The horizontal backdrop sits behind the left and right arrows, and the vertical one behind
    /// up and down.
    /// </summary>
    public GameObject BG_HORIZONTAL;
    public GameObject BG_VERTICAL;
    public GameObject rightArrow;
    public GameObject leftArrow;
    public GameObject upArrow;
    public GameObject downArrow;
    
    
    /// <summary>
    /// Set to Attack by proximity or damage in Update, and back to Idle by END_COMBAT.
    /// </summary>
    public myEnum bearEnum;
    public Slider healthSlider;
    public float speed;
    /// <summary>
    /// Start indexes this array, so it needs at least one element.
    /// </summary>
    public Transform[] patrolPoint;
    /// <summary>
    /// Index of the current patrol target; COMBAT_SYSTEM declares a local of the same name, so the
    /// minigame never changes it.
    /// </summary>
    private int randCount;
    public Transform player;
    private UnityEngine.AI.NavMeshAgent navMesh;
    private Animator anim;

    [SerializeField]
    private Animator handAnim;
    private Animal myAnimal;
    private FirstPersonController firstPersonController;
    public GameObject normalCam;
    public GameObject takeDamageCam;
    const float walkSpeed = 3f;
    const float runSpeed = 5f;
    const float zeroSpeed = 0f;
    /// <summary>
    /// Net score for the encounter: +1 for each wrong swipe and for each round with no swipe, -1
    /// for each round answered only correctly.
    /// </summary>
    private float mistakeCount;
    /// <summary>
    /// Lets ATTACK_BEGIN's roar run once per encounter, even though Update starts that coroutine
    /// every frame while chasing.
    /// </summary>
    private bool attacked;

    /// <summary>
    /// Open while an arrow is due, from the moment it appears until the end of the wait that
    /// follows; Update reads swipes only then.
    /// </summary>
    private bool combatSystem;
    public Animator faded;
    /// <summary>
    /// Keeps Update from starting the fight coroutines more than once per encounter.
    /// </summary>
    private bool fight;
    private float playerDistance;

    /// <summary>
    /// Rounds played so far; FIGHT_TIME and COMBAT_SYSTEM both stop at 6.
    /// </summary>
    private int raundCounter;

    /// <summary>
    /// Expected direction for the current round; after COMBAT_SYSTEM picks one, exactly one of
    /// these four is true.
    /// </summary>
    private bool right;
    private bool left;
    private bool up;
    private bool down;

    /// <summary>
    /// Per-round results set by Update's swipe checks and cleared at the start of each round.
    /// </summary>
    private bool makeMistake;
    private bool makeTrue;
    private Survival survival;
    /// <summary>
    /// Retreat timer, set to 18 by END_COMBAT; above 13 the bear runs at 18, and below 1 it can
    /// turn aggressive again.
    /// </summary>
    private float escapeTime;
    private bool bearDead;
    void Start()
    {
        // END_COMBAT calls Start again, so every assignment here also resets state for the next
        // encounter, including a new patrol target.
        bearDead = GetComponent<Animal>().dead;
        raundCounter = 0;
        mistakeCount = 0;
        fight = attacked = false;
        makeTrue = makeMistake = combatSystem = false;
        navMesh = GetComponent<UnityEngine.AI.NavMeshAgent>();
        anim = GetComponent<Animator>();
        myAnimal = GetComponent<Animal>();
        randCount = Random.Range(0, patrolPoint.Length);
        takeDamageCam.SetActive(false);
        firstPersonController = FindObjectOfType<FirstPersonController>();
        survival = FindObjectOfType<Survival>();
        BG_HORIZONTAL.SetActive(false);
        BG_VERTICAL.SetActive(false);
        upArrow.SetActive(false);
        rightArrow.SetActive(false);
        leftArrow.SetActive(false);
        downArrow.SetActive(false);
        vignette.chromaticAberration = 0;
        vignette.blur = 0;
        healthSlider.maxValue = myAnimal.MaxHealth;
        healthSlider.minValue = 0;
        healthSlider.value = myAnimal.currentHealth;
        // The end panel shows at start only if the Animal is already dead.
        endGamePanel.SetActive(bearDead);
    }
    void Update()
    {

        healthSlider.value = myAnimal.currentHealth;
        // The count only runs while above 1, so it settles just under 1, which then meets the < 1
        // check below.
        if (escapeTime > 1)
        {
            escapeTime -= Time.deltaTime;
           
        }
        if (combatSystem)
        {
            // Each swipe in the open window plays a random hand attack; a match sets makeTrue, any
            // other direction adds a mistake, so two wrong swipes in one round add 2.
            if (SwipeInput.Instance.SwipeUp)
            {
                if (Random.value > 0.5f)
                {
                    handAnim.SetTrigger("attack1");
                }
                else
                {
                    handAnim.SetTrigger("attack2");
                }
                print("UP");
                if (up)
                {
                    print("TRUE");
                    makeTrue = true;
                }
                else
                {
                    print("WRONG");
                    mistakeCount++;
                    makeMistake = true;
                }
            }

            if (SwipeInput.Instance.SwipeDown)
            {
                if (Random.value > 0.5f)
                {
                    handAnim.SetTrigger("attack1");
                }
                else
                {
                    handAnim.SetTrigger("attack2");
                }
                print("DOWN");
                if (down)
                {
                    print("TRUE");
                    makeTrue = true;
                }
                else
                {
                    print("WRONG");
                    mistakeCount++;
                    makeMistake = true;
                }
            }

            if (SwipeInput.Instance.SwipeRight)
            {

                if (Random.value > 0.5f)
                {
                    handAnim.SetTrigger("attack1");
                }
                else
                {
                    handAnim.SetTrigger("attack2");
                }
                print("RIGHT");
                if (right)
                {
                    print("TRUE");
                    makeTrue = true;
                }
                else
                {
                    print("WRONG");
                    mistakeCount++;
                    makeMistake = true;
                }
            }

            if (SwipeInput.Instance.SwipeLeft)
            {

                if (Random.value > 0.5f)
                {
                    handAnim.SetTrigger("attack1");
                }
                else
                {
                    handAnim.SetTrigger("attack2");
                }
                print("LEFT");
                if (left)
                {
                    print("TRUE");
                    makeTrue = true;
                }
                else
                {
                    print("WRONG");
                    mistakeCount++;
                    makeMistake = true;
                }
            }
        }

        // After death, speed is zeroed and the early return skips all chase and fight logic;
        // bearDead makes the panel appear only once, for 6 seconds.
        if (myAnimal.dead)
        {
            navMesh.speed = speed = zeroSpeed;
            if (!bearDead)
            {
                bearDead = true;
                endGamePanel.SetActive(true);
                Invoke("CloseEndGamePanel", 6);
            }
            return;
        }
        playerDistance = Vector3.Distance(transform.position, player.transform.position);
        // Aggression needs the retreat timer to have run out and the player not to have fallen;
        // then either being within 25 units or having been damaged is enough.
        if (escapeTime < 1)
        {
            if (bearEnum != myEnum.Attack && playerDistance < 25 && !survival.fall)
            {
                bearEnum = myEnum.Attack;
            }
            else if (myAnimal.damaged && !survival.fall)
            {
                bearEnum = myEnum.Attack;
            }
        }
        
        // Speed changes made by the state blocks below reach the agent on the next frame.
        navMesh.speed = speed;
        if(bearEnum == myEnum.Idle)
        {
            // Idle walks to the current patrol point; the fast speed 18 covers roughly the first 5
            // seconds of an 18 s retreat.
            float distanceToPoint = Vector3.Distance(transform.position, patrolPoint[randCount].position);
            
            if (distanceToPoint > 1)
            {
                navMesh.destination = patrolPoint[randCount].position;

                if (escapeTime > 13)
                {
                    speed = 18;
                }
                else
                {
                    speed = walkSpeed;
                }
                anim.SetBool("isWalking", true);
            }
            else if (speed > zeroSpeed)
            {
                speed = zeroSpeed;
                anim.SetBool("isWalking", false);
                StartCoroutine(NEW_PATROL());
            }
        } 
        
        if(bearEnum == myEnum.Attack)
        {
            // Beyond 5 units the bear chases and turns only around the vertical axis, since y is
            // zeroed; between 4 and 5 units nothing changes.
            if (playerDistance > 5)
            {
                navMesh.SetDestination(player.position);
                StartCoroutine(ATTACK_BEGIN());
                Vector3 newDest = player.position - transform.position;
                newDest.y = 0;
                Quaternion rot = Quaternion.LookRotation(newDest);
                transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 2f);
            }
            else if (playerDistance < 4)
            {
                speed = zeroSpeed;
                anim.SetBool("isWalking", false);
                normalCam.SetActive(false);
                takeDamageCam.SetActive(true);
                firstPersonController.enabled = false;
                // Aims the damage camera 1.7 units above the bear's pivot.
                takeDamageCam.transform.LookAt(new Vector3(transform.position.x, transform.position.y + 1.7f, transform.position.z));
                if (!fight)
                {
                    AudioManager.Instance.PlaySound(AudioManager.Instance.maleHurt, 1f);
                    StartCoroutine(FIGHT_TIME());
                    StartCoroutine(COMBAT_SYSTEM());
                }
            }
        }
    }

    /// <summary>
    /// After a 3 s pause, picks a patrol index different from the last; the next Update then finds
    /// the new point over 1 unit away and walks on.
    /// </summary>
    IEnumerator NEW_PATROL()
    {
        int oldPatrol = randCount;
        yield return new WaitForSeconds(3);
        do
        {
            randCount = Random.Range(0, patrolPoint.Length);
        } while (oldPatrol == randCount);
    }

    void CloseEndGamePanel() {
        endGamePanel.SetActive(false); 
    }
    /// <summary>
    /// Stands the bear still for 6.2 s while it rears and roars, then sets run speed; the attacked
    /// guard makes later calls do nothing.
    /// </summary>
    IEnumerator ATTACK_BEGIN()
    {
        if (!attacked)
        {
            attacked = true;
            speed = zeroSpeed;
            anim.SetTrigger("isStanding");
            AudioManager.Instance.PlaySound(AudioManager.Instance.bearRoar, 1f);
            yield return new WaitForSeconds(6.2f);
            anim.SetBool("isWalking", true);
            speed = runSpeed;
        }
    }

    /// <summary>
    /// Each pass waits 1 s, plays one of three bear attacks with a matching hand hit, then waits 3
    /// s; the round count is checked only after a pass ends.
    /// </summary>
    IEnumerator FIGHT_TIME()
    {
        fight = true;
        do
        {
            // Random.Range with int bounds returns 0, 1 or 2, so exactly one branch runs.
            float damageSelector = Random.Range(0, 3);
            yield return new WaitForSeconds(1f);

            AudioManager.Instance.PlaySound(AudioManager.Instance.bearHit, 1f);
            if (damageSelector == 0)
            {
                anim.SetTrigger("fight");
                handAnim.SetTrigger("hit1");
            }
            else if (damageSelector == 1)
            {
                anim.SetTrigger("figh2");
                handAnim.SetTrigger("hit1");
            }
            else if (damageSelector == 2)
            {
                handAnim.SetTrigger("hit2");
                anim.SetTrigger("fight3");
            }
            print("ATTACKED");
            yield return new WaitForSeconds(3f);
            handAnim.SetTrigger("idle");
        } while (raundCounter < 6);
    }

    /// <summary>
    /// One loop pass is one round: pick a direction, wait 0.4 to 1.3 s, show the arrow for 0.4 s,
    /// keep input open for another 0.9 to 1.7 s, then score.
    /// </summary>
    IEnumerator COMBAT_SYSTEM()
    {
        while (true)
        {
            int randCount = Random.Range(1, 5);
            makeMistake = false;
            makeTrue = false;
            right = left = up = down = false;
            if (randCount == 1)
            {
                right = true;
            }
            if (randCount == 2)
            {
                left = true;
            }
            if (randCount == 3)
            {
                up = true;
            }
            if (randCount == 4)
            {
                down = true;
            }
            yield return new WaitForSeconds(Random.Range(.4f, 1.3f));
            
            vignette.chromaticAberration = 0;
            vignette.blur = 0;
            combatSystem = true;
            if (Random.value > 0.5)
            {
                AudioManager.Instance.PlaySound(AudioManager.Instance.hit, 1f);
            }
            if (randCount == 1)
            {
                BG_HORIZONTAL.SetActive(true);
                rightArrow.SetActive(true);
            }
            if (randCount == 2)
            {
                BG_HORIZONTAL.SetActive(true);
                leftArrow.SetActive(true);
            }
            if (randCount == 3)
            {
                BG_VERTICAL.SetActive(true);
                upArrow.SetActive(true);
            }
            if (randCount == 4)
            {
                BG_VERTICAL.SetActive(true);
                downArrow.SetActive(true);
            }
            
            
            yield return new WaitForSeconds(0.4f);
            print(randCount);
            BG_HORIZONTAL.SetActive(false);
            BG_VERTICAL.SetActive(false);
            upArrow.SetActive(false);
            rightArrow.SetActive(false);
            leftArrow.SetActive(false);
            downArrow.SetActive(false);
            yield return new WaitForSeconds(Random.Range(0.9f, 1.7f));
            combatSystem = false;
            // A round with both a correct and a wrong swipe matches none of these branches, so
            // only Update's increments count.
            if (makeTrue && !makeMistake)
            {
                print("DOĞRU YAPMISSIN");
                mistakeCount--;
            }
            else if(!makeMistake && !makeTrue)
            {
                print("BOŞ GEÇMİSSİN");
                mistakeCount++;
                vignette.chromaticAberration = 10;
                vignette.blur = 80;
            }
            else if(!makeTrue && makeMistake)
            {
                print("HATA YAPMISSIN"); 
                vignette.chromaticAberration = 10;
                vignette.blur = 80;
            }
            raundCounter++;
            if (raundCounter >= 6)
            {
                break;
            }
            // In 40% of rounds, the next round starts without the 2 s pause.
            if (Random.value > 0.6f)
            {
                continue;
            }
            yield return new WaitForSeconds(2f);
        }
        StartCoroutine(END_COMBAT());
        
    }

    /// <summary>
    /// Fades in and settles the score: mistakeCount 3 takes 30 from each of the four Survival
    /// stats, and -2 deals 4 damage to the bear and takes 10 from each stat.
    /// </summary>
    IEnumerator END_COMBAT()
    {
        yield return new WaitForSeconds(1f);
        faded.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        if(mistakeCount != 0)
        {
            if(mistakeCount > 0)
            {
                survival.coldness -= mistakeCount*10;
                survival.hunger -= mistakeCount*10;
                survival.thirst -= mistakeCount*10;
                survival.sleep -= mistakeCount*10;
            }
            else if(mistakeCount < 0)
            {
                myAnimal.TakeDamage(-mistakeCount*2f);
                survival.coldness -= 10;
                survival.hunger -= 10;
                survival.thirst -= 10;
                survival.sleep -= 10;
            }
        }
        // With escapeTime at 18 and the state set to Idle, the bear runs to its patrol point and
        // cannot turn aggressive for about 17 s.
        escapeTime = 18;
        bearEnum = myEnum.Idle;
        yield return new WaitForSeconds(2f);
        takeDamageCam.SetActive(false);
        normalCam.SetActive(true);
        firstPersonController.enabled = true;
        yield return new WaitForSeconds(1);
        faded.SetTrigger("fadedoff");
        healthSlider.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.1f);
        faded.gameObject.SetActive(false);
        FindObjectOfType<FpsRaycast>().TAB_MENU_OPENER();
        // Resets the fight, round and mistake state so a later encounter can start again; the
        // health slider hides after 12 s.
        Start();
        Invoke("CloseHealthSlider", 12);
    }
    void CloseHealthSlider() {
        healthSlider.gameObject.SetActive(false); 
    }
}
