using UnityEngine;

/// <summary>
/// On the main camera: hit is what the camera looks at, read by campfire and Items.
/// </summary>
public class FpsRaycast : MonoBehaviour
{
    public RaycastHit hit;
    public GameObject tabMenu;

    void Update()
    {
        Physics.Raycast(transform.position, transform.forward, out hit);
    }

    public void TAB_MENU_OPENER()
    {
        tabMenu.SetActive(true);
    }
}
