/*
 * Plays the bell sound, but only when this object has an Animator.
 */
using FMODUnity;
using UnityEngine;

public class Bell : MonoBehaviour
{
    public void Play()
    {
        var anim = GetComponent<Animator>();
        if (!anim) return;
        RuntimeManager.PlayOneShot(FMODAdresses.bellAddress);
    }
}
