using UnityEngine;

/// <summary>
/// Turns a drag with the left mouse button into a swipe. Each flag is true for the one frame after
/// the button is let go, in the drag's main direction, when the drag is longer than the dead zone.
/// </summary>
public class SwipeInput : MonoBehaviour
{
    public static SwipeInput Instance;

    const float deadZone = 50f;
    public bool SwipeUp;
    public bool SwipeDown;
    public bool SwipeLeft;
    public bool SwipeRight;
    Vector3 startPosition;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        SwipeUp = SwipeDown = SwipeLeft = SwipeRight = false;
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 delta = Input.mousePosition - startPosition;
            if (delta.magnitude > deadZone)
            {
                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                {
                    SwipeRight = delta.x > 0;
                    SwipeLeft = delta.x < 0;
                }
                else
                {
                    SwipeUp = delta.y > 0;
                    SwipeDown = delta.y < 0;
                }
            }
        }
    }
}
