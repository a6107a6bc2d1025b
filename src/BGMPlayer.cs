/*
 * Plays one music event for the whole game through a single persistent object, with fades out and
 * back in and a timed radio parameter switch. The first BGMPlayer to run Start becomes the static
 * instance, survives scene loads and starts the event; later copies destroy their own game object.
 * The event instance and its starting volume are static, so StopMusic, FadeStopMusic and
 * ResumeMusic all act on that one event. Resuming fades back to the volume read when the event was
 * created.
 */
using System.Collections;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.Events;

public class BGMPlayer : MonoBehaviour
{
    [EventRef]
    public string musicEvent;
    [ParamRef]
    public string radioParam;
    public static BGMPlayer instance;

    private static EventInstance musicEventInstance;

    private static float baseVolume;

    private Coroutine volumeRoutine;
    
    private void Start()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            InitMusic();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void InitMusic()
    {
        musicEventInstance = RuntimeManager.CreateInstance(musicEvent);
        // The volume at creation becomes the target that RestoreVolume fades back to.
        musicEventInstance.getVolume(out baseVolume);
        musicEventInstance.start();
    }

    public void StopMusic()
    {
        // Also cancels any running fade and any pending radio switch started on this component.
        StopAllCoroutines();
        musicEventInstance.setPaused(true);
        musicEventInstance.setVolume(0);
    }

    public void FadeStopMusic(float duration)
    {
        // Stops a fade still running, so the two cannot fight over the volume.
        if (volumeRoutine != null) StopCoroutine(volumeRoutine);
        volumeRoutine = StartCoroutine(FadeVolume(duration));
    }

    IEnumerator FadeVolume(float duration)
    {
        musicEventInstance.getVolume(out var initVol);
        if (initVol == 0) yield break;
        float t = 0f;
        // t grows by deltaTime/duration each frame, so with a duration of 2 the fade reaches 0
        // after about 2 seconds.
        float rate = 1f / duration;
        while (t < 1f)
        {
            t += Time.deltaTime * rate;
            var volume = Mathf.Lerp(initVol, 0f, t);
            musicEventInstance.setVolume(volume);
            yield return new WaitForEndOfFrame();
        }
        musicEventInstance.setVolume(0f);
    }

    public void ResumeMusic(float fadeInDuration)
    {
        musicEventInstance.setPaused(false);
        if (volumeRoutine != null) StopCoroutine(volumeRoutine);
        volumeRoutine = StartCoroutine(RestoreVolume(fadeInDuration));
    }

    IEnumerator RestoreVolume(float duration)
    {
        musicEventInstance.getVolume(out var initVol);
        if (initVol == baseVolume) yield break;
        float t = 0f;
        float rate = 1f / duration;
        while (t < 1f)
        {
            t += Time.deltaTime * rate;
            var volume = Mathf.Lerp(initVol, baseVolume, t);
            musicEventInstance.setVolume(volume);
            yield return new WaitForEndOfFrame();
        }
        musicEventInstance.setVolume(baseVolume);
    }

    public void SetRadioEvent()
    {
        // The third argument applies the value at once, skipping the parameter's seek speed; one
        // second later the parameter is set to 1.
        RuntimeManager.StudioSystem.setParameterByName(radioParam, 0f, true);
        StartCoroutine(WaitForASecond(() =>
        {
            RuntimeManager.StudioSystem.setParameterByName(radioParam, 1f, true);
        }));
    }

    private IEnumerator WaitForASecond(UnityAction action)
    {
        yield return new WaitForSeconds(1f);
        action();
    }
}
