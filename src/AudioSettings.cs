/*
 * Connects three UI sliders to the FMOD master, music and sound-effect buses, and keeps each level
 * in PlayerPrefs. Start looks up each bus, reads its saved level or falls back to 1, moves the
 * slider to that level and applies it through the matching setter. The buses must therefore be
 * fetched in Start before any setter runs. Each setter both sets the bus volume and stores the
 * value under its own key.
 */
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;

public class AudioSettings : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys, one per bus; the setters write them and Start reads them back.
    /// </summary>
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
        var masterVolume = 1f;
        if (PlayerPrefs.HasKey(MASTER_MIXER))
        {
            masterVolume = PlayerPrefs.GetFloat(MASTER_MIXER, 1f);
        }
        masterVolumeSlider.value = masterVolume;
        SetMasterVolume(masterVolume);
        
        Music = RuntimeManager.GetBus("bus:/Master/Música");
        var musicVolume = 1f;
        if (PlayerPrefs.HasKey(MUSIC_MIXER))
        {
            musicVolume = PlayerPrefs.GetFloat(MUSIC_MIXER, 1f);
        }
        musicVolumeSlider.value = musicVolume;
        SetMusicVolume(musicVolume);
        
        SFX = RuntimeManager.GetBus("bus:/Master/SFX");
        var sfxVolume = 1f;
        if (PlayerPrefs.HasKey(SFX_MIXER))
        {
            sfxVolume = PlayerPrefs.GetFloat(SFX_MIXER, 1f);
        }
        sfxVolumeSlider.value = sfxVolume;
        SetSFXVolume(sfxVolume);
    }
    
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
