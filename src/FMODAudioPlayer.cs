/*
 * Plays the FMOD event in eventPath as a one-shot, skipping an empty path.
 */
using UnityEngine;

public class FMODAudioPlayer : MonoBehaviour
{
    [FMODUnity.EventRef] public string eventPath;

    public void Play()
    {
        if (eventPath == string.Empty)
            return;

        FMODUnity.RuntimeManager.PlayOneShot(eventPath);

    }
}
