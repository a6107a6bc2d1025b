/*
 * Clickable scenery. A click runs the action last passed to SetAction and unlocks Steam
 * achievement 0. Its particles can play with or without an FMOD one-shot sound.
 */
using FMODUnity;
using UnityEngine;
using UnityEngine.Events;

public class Samambaia : MonoBehaviour
{
    [SerializeField] private ParticleSystem particleSystem;

    private UnityAction OnPlayAction;

    public void OnClick()
    {
        OnPlayAction?.Invoke();
        SteamAchievements.UnlockSteamAchievement(0);
    }

    public void SetAction(UnityAction ac)
    {
        OnPlayAction = ac;
    }
    
    
    public void PlayParticles()
    {
        particleSystem?.Play();
        RuntimeManager.PlayOneShot("event:/SFX/SFX Cenario/cenario_samambaia");
    }

    public void PlayParticlesWithoutSound()
    {
        particleSystem?.Play();
    }
}
