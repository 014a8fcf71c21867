using UnityEngine;

public class Survival : MonoBehaviour
{
    public float hunger;
    public float thirst;
    public float sleep;
    public float stamina;
    public float coldness;
    public float hungerFloatMAX;
    public float thirstFloatMAX;
    public float sleepFloatMAX;
    public float staminaFloatMAX;
    public float coldnessFloatMAX;
    public float tempature;
    public float weatherColdness;
    public bool fall;

    void Update()
    {
        // Coldness falls each second by the temperature: the weather's cold, or 0 by a fire.
        coldness -= tempature * Time.deltaTime;
    }
}
