/*
 * Lets the player place and sleep in a sleeping bag. SPAWN_BED_BTN clones a ghost preview. While
 * the left button is held, Update moves the preview to the raycast hit on layer within 10 units. A
 * right click at the same time places the real prefab if the preview's SleepbagTrans allows it.
 * Sleeping fades the screen, burns campfire fuel, and trades hunger and thirst for sleep and
 * warmth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
public class BuildSystem : MonoBehaviour
{
    Survival survival;
    RaycastHit hit;
    Ray ray;
    Vector3 Duvarposition;

    public GameObject sleepPanel;
    public Text hoursText;
    public Slider hoursSlider;
    public GameObject interactPanel;
    public float yükseklik;
    public Transform silikObje_Zemin;
    public Transform Zemin;
    public LayerMask layer;
    public GameObject faded;
    Transform mainObj;
    /// <summary>
    /// True when no preview is out, which is the condition SPAWN_BED_BTN needs.
    /// </summary>
    bool takeBed;
    campfire campfire;
    private void Start()
    {
        interactPanel.SetActive(false);
        survival = FindObjectOfType<Survival>();
        takeBed = true;
        sleepPanel.SetActive(false);
        // Sleep length in hours, from 1 to 12, starting at 4.
        hoursSlider.minValue = 1;
        hoursSlider.maxValue = 12;
        hoursSlider.value = 4;
    }
    void Update()
    {
        hoursText.text = hoursSlider.value + " hours";
        if (CnControls.CnInputManager.GetButtonDown("build"))
        {
            if (interactPanel.activeInHierarchy)
            {
                interactPanel.SetActive(false);
            }
            else
            {
                interactPanel.SetActive(true);
            }
        }
        // Mouse button 3 cancels an unplaced preview and allows a new one.
        if(Input.GetMouseButtonDown(3) && !takeBed && silikObje_Zemin.gameObject.activeInHierarchy)
        {
            silikObje_Zemin.gameObject.SetActive(false);
            takeBed = true;
        }
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, 10f, layer))
        {
            if (Input.GetMouseButton(0))
            {
                Duvarposition = hit.point;
                Duvarposition.y += yükseklik;
                silikObje_Zemin.position = Duvarposition;


                // This is checked inside the held-left-button block, so both buttons must be down
                // to place.
                if (Input.GetMouseButtonDown(1) && silikObje_Zemin.GetComponent<SleepbagTrans>().spawnable && silikObje_Zemin.gameObject.activeInHierarchy)
                {
                    mainObj = Instantiate(Zemin, silikObje_Zemin.position, silikObje_Zemin.rotation);


                    silikObje_Zemin.gameObject.SetActive(false);
                    AudioManager.Instance.PlaySound(AudioManager.Instance.camp,1f);
                }
            }
        }
        
    }
    public void CLOSE_SLEEP_MENU_BTN()
    {
        sleepPanel.SetActive(false);
    }
    public void TAKE_BED_BTN()
    {
        // mainObj holds only the most recently placed bed.
        Destroy(mainObj.gameObject);
        takeBed = true;
        sleepPanel.SetActive(false);
    }
    public void SLEEP_BTN()
    {
        faded.SetActive(true);

        StartCoroutine(sleepTime());
    }
    /// <summary>
    /// Example for 4 hours: campfire fireTime drops by 240 (clamped at 0), sleep rises 40 (capped),
    /// hunger falls 12, thirst falls 16, and coldness rises 12 with no cap here.
    /// </summary>
    IEnumerator sleepTime()
    {
        yield return new WaitForSeconds(3);
        campfire = FindObjectOfType<campfire>();
        if (campfire != null)
        {
            campfire.fireTime -= hoursSlider.value * 60;
            print(campfire.fireTime);
            if(campfire.fireTime < 0)
            {
                campfire.fireTime = 0;
            }
        }
        sleepPanel.SetActive(false);
        survival.sleep += hoursSlider.value*10;
        survival.hunger -= hoursSlider.value * 3;
        survival.thirst -= hoursSlider.value * 4;
        survival.coldness += hoursSlider.value * 3;
        if (survival.sleep > survival.sleepFloatMAX)
        {
            survival.sleep = survival.sleepFloatMAX;
        }
        faded.GetComponent<Animator>().SetTrigger("fadedoff");
        yield return new WaitForSeconds(1.3f);
        faded.SetActive(false);
        
    }
    public void SPAWN_BED_BTN()
    {
        if (takeBed)
        {
            // The field is replaced by the clone, so later spawns copy the current preview
            // instance.
            silikObje_Zemin = Instantiate(silikObje_Zemin, Duvarposition, Quaternion.Euler(-90, 0, 100));

            silikObje_Zemin.gameObject.SetActive(true);
            takeBed = false;
            interactPanel.SetActive(false);

        }
    }
    public void CLOSE_INTERACT_PANEL()
    {
        interactPanel.SetActive(false);
    }
}
