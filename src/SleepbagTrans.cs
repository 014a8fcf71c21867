using UnityEngine;

/// <summary>
/// On a placement preview: spawnable while its trigger box overlaps nothing.
/// </summary>
public class SleepbagTrans : MonoBehaviour
{
    public bool spawnable;

    void FixedUpdate()
    {
        spawnable = true;
    }

    void OnTriggerStay(Collider col)
    {
        spawnable = false;
    }
}
