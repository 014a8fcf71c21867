/*
 * A consumable pickup. Pressing "take" within 2.6 units of the FpsRaycast object, while its ray is
 * on this item, plays the hand animation. ADDPACKAGE then adds the item's values to Survival and
 * destroys the item. Each item checks the input on its own.
 */
using UnityEngine;

public class Items : MonoBehaviour
{
    public float hunger;
    public float thirsty;
    public float stamina;

    Survival survival;
    FpsRaycast pRay;
    public Animator handAnim;
    bool taked;
    float distance;
    void Start()
    {
        taked = false;
        pRay = FindObjectOfType<FpsRaycast>();
        survival = FindObjectOfType<Survival>();
    }

    
   
    void Update()
    {
        // The distance is taken from the FpsRaycast object's position.
        distance = Vector3.Distance(pRay.transform.position, transform.position);
        if (CnControls.CnInputManager.GetButtonDown("take"))
        {
            // taked blocks a second pickup during the 0.6 s before ADDPACKAGE destroys the item.
            // The transform check ties the pickup to the ray target.
            if (!taked && distance < 2.6f && pRay.hit.transform == transform)
            {
                handAnim.SetTrigger("take");
                taked = true;
                Invoke("ADDPACKAGE", 0.6f);

            }
        }
        
    }
    /// <summary>
    /// Only upper bounds are clamped: with hunger 90, an item worth 20 and a maximum of 100, hunger
    /// becomes 110 and is then clamped to 100.
    /// </summary>
    void ADDPACKAGE()
    {
        survival.hunger += hunger;
        survival.thirst += thirsty;
        survival.stamina += stamina;
        AudioManager.Instance.PlaySound(AudioManager.Instance.eat, 1f);
        if (survival.hunger > survival.hungerFloatMAX)
        {
            survival.hunger = survival.hungerFloatMAX;
        }
        if (survival.thirst > survival.thirstFloatMAX)
        {
            survival.thirst = survival.thirstFloatMAX;
        }
        if (survival.stamina > survival.staminaFloatMAX)
        {
            survival.stamina = survival.staminaFloatMAX;
        }
        Destroy(gameObject);
    }
}
