/*
 * A heat zone that sets Survival.tempature to 0 while the player is inside and restores the stored
 * value on exit. While the player stays inside, coldness rises by 0.01 per second until it reaches
 * coldnessFloatMAX.
 */
using UnityEngine;

public class Hot : MonoBehaviour
{
    Survival survival;
    float oldTempature;

    void Start()
    {
        survival = FindObjectOfType<Survival>();
    }

    

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            oldTempature = survival.tempature;
            survival.tempature = 0;
        }
    }
    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            if(survival.coldness< survival.coldnessFloatMAX)
            {
                survival.coldness += Time.deltaTime * 0.01f;
            }
            
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            survival.tempature = oldTempature;
        }
    }
}
