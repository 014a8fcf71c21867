/*
 * Holds the game's sound clips and a static Instance set in Awake, so other code can play a clip
 * once, at a chosen volume, through this object's AudioSource.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioClip maleHurt;
    public AudioClip bearRoar;
    public AudioClip bearHit;
    public AudioClip hit;
    public AudioClip camp;
    public AudioClip eat;
    public AudioClip spearImpact;
    public AudioClip assaultFire;
    public AudioClip rifleFire;
    public AudioClip revolverFire;
    public AudioClip shotgunFire;

    void Awake()
    {
        Instance = this;
    }

    public void PlaySound(AudioClip clip, float volume)
    {
        GetComponent<AudioSource>().PlayOneShot(clip, volume);
    }
}
