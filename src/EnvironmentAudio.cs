/*
 * Starts the attached AudioSource playing when the object starts.
 */
using UnityEngine;

public class EnvironmentAudio : MonoBehaviour
{
    AudioSource myAudio;

    void Start()
    {
        myAudio = GetComponent<AudioSource>();
        myAudio.Play();
    }
}
