/*
 * Burns fireTime at 0.4 per second, keeping child 0 and the AudioSource on while fuel remains.
 * Once the fire is out, it sets Survival.tempature to weatherColdness every frame. One wood's 60
 * fuel lasts 150 seconds. Pressing "take" within 2 units, while the ray hits an object with this
 * name, opens BuildSystemCampFire's panel.
 */
using UnityEngine;

public class campfire : MonoBehaviour
{

    FpsRaycast pRay;
    BuildSystemCampFire buildSystem;
    float distance;
    public float fireTime;
    GameObject fireParticle;
    void Start()
    {
        buildSystem = FindObjectOfType<BuildSystemCampFire>();
        pRay = FindObjectOfType<FpsRaycast>();
        // The fire effect must be the first child.
        fireParticle = transform.GetChild(0).gameObject;
    }
    

   
    void Update()
    {
        if (fireTime > 0)
        {
            fireParticle.SetActive(true);
            fireTime -= Time.deltaTime*0.4f;
            GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            GetComponent<AudioSource>().enabled = false;
            fireParticle.SetActive(false);
            FindObjectOfType<Survival>().tempature = FindObjectOfType<Survival>().weatherColdness;
        }


        distance = Vector3.Distance(transform.position, pRay.transform.position);
        if (CnControls.CnInputManager.GetButtonDown("take"))
        {
            if (distance < 2)
            {
                // The match is by name, so any object named the same would open the panel.
                if(pRay.hit.transform.name == transform.name)
                {
                    buildSystem.campfirePanel.SetActive(true);
                }
            }
        }
    }
}
