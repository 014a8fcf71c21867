// Stand-in for CN Controls' CnInputManager: with no on-screen control answering, it hands on to Input.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);

        public static bool GetButton(string buttonName) => Input.GetButton(buttonName);

        public static bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);

        public static bool GetButtonUp(string buttonName) => Input.GetButtonUp(buttonName);
    }
}
