/*
 * Public actions that drive music, the radio, the screen overlay, achievements and a sound effect.
 * Each one hands its work to BGMPlayer, Radio, SteamAchievements or FMOD.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class InkCommands : MonoBehaviour
{
    public Image fadeImage;
    public float fadeDuraton;
    public float targetFade;
    public Radio radio;

    [FMODUnity.EventRef] public string motoEvent;

    public void Silence()
    {
        BGMPlayer.instance.StopMusic();
    }

    public void UndoSilence()
    {
        BGMPlayer.instance.ResumeMusic(1f);
    }

    public void PlayRadio()
    {
        Debug.Log("Play radio");
        BGMPlayer.instance.SetRadioEvent();
        radio.PlayParticles();
    }

    public void DarkenScreen()
    {
        // targetFade is on a 0–255 scale, so 255 fades to full opacity.
        fadeImage?.DOFade(targetFade/ 255f, fadeDuraton);
    }

    public void LighteenScreen()
    {
        fadeImage?.DOFade(0f, fadeDuraton);
    }
    
    public void SetAchievment(AchievementIndex index)
    {
        // The enum value is cast to the integer index used by the achievement unlock.
        SteamAchievements.UnlockSteamAchievement((int) index);
    }

    public void MotoSoundEffect()
    {
        Debug.Log("Moto");
        FMODUnity.RuntimeManager.PlayOneShot(motoEvent);
    }
}
