/*
 * Campfire version of the placement flow, which also tracks wood and the fire's fuel. Placing a
 * campfire stores its component, and Update then shows its fireTime along with the wood count and
 * chosen hours. UP_FIRE_BTN turns one wood into 60 fuel. SPEND_TIME_BTN passes hours by the fire
 * if the fuel lasts; if not, it shows the dead panel and disables the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
public class BuildSystemCampFire : MonoBehaviour
{
    Survival survival;
    RaycastHit hit;
    Ray ray;
    Vector3 Duvarposition;

    public GameObject campfirePanel;
    public Text hoursText;
    public Text woodText;
    public GameObject deadPanel;
    public Slider hoursSlider;
    public GameObject interactPanel;
    public FirstPersonController player;
    public float yükseklik;
    public Text fireText;
    public Transform silikObje_Zemin;
    public Transform Zemin;
    public LayerMask layer;
    public GameObject faded;
    Transform mainObj;
    /// <summary>
    /// True when no preview is out; SPAWN_CAMPFIRE_BTN needs it.
    /// </summary>
    bool takeCampfire;
    [HideInInspector]
    public float woodCount;
    campfire campfire;
    private void Start()
    {
        interactPanel.SetActive(false);
        survival = FindObjectOfType<Survival>();
        takeCampfire = true;
        campfirePanel.SetActive(false);
        // Hours to spend, from 1 to 6, starting at 2.
        hoursSlider.minValue = 1;
        hoursSlider.maxValue = 6;
        hoursSlider.value = 2;
    }
    void Update()
    {
        woodText.text = woodCount.ToString();
        hoursText.text = hoursSlider.value + " hours";
        if(campfire  != null)
        {
            fireText.text = campfire.fireTime.ToString();
        }
        else
        {
            fireText.text = string.Empty;
        }
        if (Input.GetMouseButtonDown(3) && !takeCampfire && silikObje_Zemin.gameObject.activeInHierarchy)
        {
            silikObje_Zemin.gameObject.SetActive(false);
            takeCampfire = true;
        }
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Unlike the bed flow, the raycast only runs while the left button is held.
        if (Input.GetMouseButton(0) && Physics.Raycast(ray, out hit, 10f, layer))
        {
            Duvarposition = hit.point;
            Duvarposition.y += yükseklik;
            silikObje_Zemin.position = Duvarposition;
            if (Input.GetMouseButtonDown(1) && silikObje_Zemin.GetComponent<SleepbagTrans>().spawnable && silikObje_Zemin.gameObject.activeInHierarchy)
            {
                mainObj = Instantiate(Zemin, silikObje_Zemin.position, silikObje_Zemin.rotation);
                silikObje_Zemin.gameObject.SetActive(false);
                AudioManager.Instance.PlaySound(AudioManager.Instance.camp, 1f);
                // This reference feeds the fire display and is needed by both spend-time
                // coroutines and UP_FIRE_BTN.
                campfire = mainObj.GetComponent<campfire>();
            }
        }

    }
    public void CLOSE_CAMPFIRE_MENU_BTN()
    {
        campfirePanel.SetActive(false);
    }
    public void TAKE_CAMPFIRE_BTN()
    {
        Destroy(mainObj.gameObject);
        takeCampfire = true;
        campfirePanel.SetActive(false);
        // Removing the fire returns the temperature to the weather's value.
        survival.tempature = survival.weatherColdness;
    }
    public void SPEND_TIME_BTN()
    {
        faded.SetActive(true);

        StartCoroutine(SpendTime());
    }
    /// <summary>
    /// Each hour costs 50 fuel and the fuel must strictly exceed that cost: for 2 hours, fireTime
    /// 101 passes and 100 fails. Success takes sleep down 1.4, hunger 1.6 and thirst 1.2, and adds
    /// 20 coldness, capped.
    /// </summary>
    IEnumerator SpendTime()
    {
        yield return new WaitForSeconds(3);
        campfirePanel.SetActive(false);
        
        if (campfire.fireTime/50 > hoursSlider.value)
        {
            survival.sleep -= hoursSlider.value * 0.7f;
            survival.hunger -= hoursSlider.value * 0.8f;
            survival.thirst -= hoursSlider.value * 0.6f;
            survival.coldness += hoursSlider.value * 10f;
            if (survival.coldness > survival.coldnessFloatMAX)
            {
                survival.coldness = survival.coldnessFloatMAX;
            }
            faded.GetComponent<Animator>().SetTrigger("fadedoff");
            campfire.fireTime -= hoursSlider.value * 50;
            yield return new WaitForSeconds(1.3f);
            faded.SetActive(false);
        }
        else
        {
            // On failure the fade overlay stays up while the dead panel shows and the controller
            // is disabled.
            deadPanel.SetActive(true);
            player.enabled = false;
        }
        
    }
    /// <summary>
    /// Same check and costs as SpendTime, but a failure only prints a message; callers must run it
    /// with StartCoroutine.
    /// </summary>
    public IEnumerator ForSleepSpendTime()
    {
        yield return new WaitForSeconds(3);
        campfirePanel.SetActive(false);

        if (campfire.fireTime /50 > hoursSlider.value)
        {
            survival.sleep -= hoursSlider.value * 0.7f;
            survival.hunger -= hoursSlider.value * 0.8f;
            survival.thirst -= hoursSlider.value * 0.6f;
            survival.coldness += hoursSlider.value * 10f;
            if (survival.coldness > survival.coldnessFloatMAX)
            {
                survival.coldness = survival.coldnessFloatMAX;
            }
            faded.GetComponent<Animator>().SetTrigger("fadedoff");
            campfire.fireTime -= hoursSlider.value*50;
            yield return new WaitForSeconds(1.3f);
            faded.SetActive(false);
        }
        else
        {
            print("ÖLDÜN");
        }

    }
    public void SPAWN_CAMPFIRE_BTN()
    {
        if (takeCampfire)
        {
            silikObje_Zemin = Instantiate(silikObje_Zemin, Duvarposition, Quaternion.Euler(0, 0, 0));
            
            silikObje_Zemin.gameObject.SetActive(true);
            takeCampfire = false;
            interactPanel.SetActive(false);

        }
    }
    public void CLOSE_INTERACT_PANEL()
    {
        interactPanel.SetActive(false);
    }
    /// <summary>
    /// Each wood adds 60 fuel; with no wood, nothing happens.
    /// </summary>
    public void UP_FIRE_BTN()
    {
        if(woodCount > 0)
        {
            campfire.fireTime += 60;
            woodCount -= 1;

        }
    }
}   
