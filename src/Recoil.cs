using UnityEngine;

/// <summary>
/// On the camera's holder. A shot tilts the view up towards maxRecoil_x for a time that grows with
/// recoilParam, at recoilSpeed, then eases it back to rest.
/// </summary>
public class Recoil : MonoBehaviour
{
    float recoil;
    float maxRecoil_x;
    float recoilSpeed;

    public void StartRecoil(float recoilParam, float maxRecoil_x, float recoilSpeed)
    {
        recoil = recoilParam * 0.01f;
        this.maxRecoil_x = maxRecoil_x;
        this.recoilSpeed = recoilSpeed;
    }

    void Update()
    {
        Quaternion target = Quaternion.identity;
        if (recoil > 0)
        {
            target = Quaternion.Euler(-maxRecoil_x, 0, 0);
            recoil -= Time.deltaTime;
        }
        transform.localRotation = Quaternion.Slerp(transform.localRotation, target, recoilSpeed * Time.deltaTime);
    }
}
