// Stand-in for the Standard Assets' camera effects of the first-person controller: FOVKick widens the
// field of view while running, CurveControlledBob bobs the camera while walking and LerpControlledBob
// dips it after a landing; VignetteAndChromaticAberration, an image effect, only holds the values set on it.
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    [Serializable]
    public class FOVKick
    {
        public float FOVIncrease = 3f;
        public float TimeToIncrease = 1f;
        public float TimeToDecrease = 1f;
        Camera camera;
        float originalFov;

        public void Setup(Camera camera)
        {
            this.camera = camera;
            originalFov = camera.fieldOfView;
        }

        public IEnumerator FOVKickUp() => Kick(originalFov + FOVIncrease, TimeToIncrease);

        public IEnumerator FOVKickDown() => Kick(originalFov, TimeToDecrease);

        IEnumerator Kick(float target, float duration)
        {
            float from = camera.fieldOfView;
            for (float t = 0f; t < duration; t += Time.deltaTime)
            {
                camera.fieldOfView = Mathf.Lerp(from, target, t / duration);
                yield return null;
            }
            camera.fieldOfView = target;
        }
    }

    [Serializable]
    public class CurveControlledBob
    {
        public float HorizontalBobRange = 0.1f;
        public float VerticalBobRange = 0.1f;
        Vector3 originalCameraPosition;
        float bobBaseInterval;
        float cyclePosition;

        public void Setup(Camera camera, float bobBaseInterval)
        {
            originalCameraPosition = camera.transform.localPosition;
            this.bobBaseInterval = bobBaseInterval;
        }

        /// <summary>
        /// Bobs along fixed sine waves, sideways at the cycle rate and vertically at twice it. The
        /// Standard Assets class reads this motion from an editable AnimationCurve instead.
        /// </summary>
        public Vector3 DoHeadBob(float speed)
        {
            cyclePosition = (cyclePosition + speed * Time.deltaTime / bobBaseInterval) % 1f;
            double angle = cyclePosition * 2.0 * Math.PI;
            return originalCameraPosition + new Vector3((float)Math.Sin(angle) * HorizontalBobRange, (float)Math.Sin(angle * 2.0) * VerticalBobRange, 0f);
        }
    }

    [Serializable]
    public class LerpControlledBob
    {
        public float BobDuration = 0.2f;
        public float BobAmount = 0.1f;
        float offset;

        public float Offset() => offset;

        public IEnumerator DoBobCycle()
        {
            for (float t = 0f; t < BobDuration; t += Time.deltaTime)
            {
                offset = Mathf.Lerp(0f, BobAmount, t / BobDuration);
                yield return null;
            }
            for (float t = 0f; t < BobDuration; t += Time.deltaTime)
            {
                offset = Mathf.Lerp(BobAmount, 0f, t / BobDuration);
                yield return null;
            }
            offset = 0f;
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float chromaticAberration;
        public float blur;
    }
}
