using UnityEngine;

/// <summary>
/// An inventory slot holding a spear.
/// </summary>
public class DragHandeler : MonoBehaviour
{
    public void destroy()
    {
        Destroy(gameObject);
    }
}
