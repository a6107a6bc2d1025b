using FMODUnity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Binds three sliders to three FMOD buses and persists each slider value in PlayerPrefs under its
/// own key.
/// </summary>
public class AudioSettings : MonoBehaviour
{
    private const string MASTER_MIXER = "MasterMixer";
    private const string MUSIC_MIXER = "MusicMixer";
    private const string SFX_MIXER = "SFXMixer";

    [SerializeField] private Slider masterVolumeSlider;
    [SerializeField] private Slider musicVolumeSlider;
    [SerializeField] private Slider sfxVolumeSlider;
    private FMOD.Studio.Bus Master;
    private FMOD.Studio.Bus Music;
    private FMOD.Studio.Bus SFX;
    
    private void Start()
    {
        Master = RuntimeManager.GetBus("bus:/Master");
        var vol = 1f;
        if (PlayerPrefs.HasKey(MASTER_MIXER))
        {
            vol = PlayerPrefs.GetFloat(MASTER_MIXER, 1f);
        }
        // Setting the slider value can fire its change listener, so the saved value is written
        // back to PlayerPrefs before the explicit call below applies it to the bus.
        masterVolumeSlider.value = vol;
        SetMasterVolume(vol);
        
        // The bus path must match the FMOD project's bus name exactly, including the accented
        // character.
        Music = RuntimeManager.GetBus("bus:/Master/Música");
        var vol2 = 1f;
        if (PlayerPrefs.HasKey(MUSIC_MIXER))
        {
            vol2 = PlayerPrefs.GetFloat(MUSIC_MIXER, 1f);
        }
        musicVolumeSlider.value = vol2;
        SetMusicVolume(vol2);
        
        SFX = RuntimeManager.GetBus("bus:/Master/SFX");
        var vol3 = 1f;
        if (PlayerPrefs.HasKey(SFX_MIXER))
        {
            vol3 = PlayerPrefs.GetFloat(SFX_MIXER, 1f);
        }
        sfxVolumeSlider.value = vol3;
        SetSFXVolume(vol3);
    }
    
    /// <summary>
    /// Called with the slider value, which is passed straight to FMOD as a linear volume factor,
    /// for example 0.5 for half volume.
    /// </summary>
    public void SetMasterVolume(float volume)
    {
        Master.setVolume(volume);
        PlayerPrefs.SetFloat(MASTER_MIXER, volume);
    }

    public void SetMusicVolume(float volume)
    {
        Music.setVolume(volume);
        PlayerPrefs.SetFloat(MUSIC_MIXER, volume);
    }

    public void SetSFXVolume(float volume)
    {
        SFX.setVolume(volume);
        PlayerPrefs.SetFloat(SFX_MIXER, volume);
    }
    
}
