// Stand-in for the Standard Assets' MouseLook: "Mouse X" turns the character about its y axis and
// "Mouse Y" tilts the camera about its x axis, read through CnInputManager.
using System;
using CnControls;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;

        public void Init(Transform character, Transform camera)
        {
        }

        public void LookRotation(Transform character, Transform camera)
        {
            character.localRotation *= Quaternion.Euler(0f, CnInputManager.GetAxis("Mouse X") * XSensitivity, 0f);
            camera.localRotation *= Quaternion.Euler(-CnInputManager.GetAxis("Mouse Y") * YSensitivity, 0f, 0f);
        }
    }
}
