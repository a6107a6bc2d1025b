/*
 * Plays the game scenes through Play's typed commands and checks timing, scene state and log
 * output. The covered paths are splash to game, the language menu, a card reading with its option
 * choice, history, end screen, pause panels, restart and quit, volumes, music, room objects,
 * achievements, screen effects and the client portrait. Each test starts fresh with Game or
 * FreshPrefs, so no test depends on another's PlayerPrefs. The waits are tuned to animation
 * lengths, so changing a duration in the game means changing the waits and ranges here.
 */
using System.Linq;
using System.Reflection;
using FMOD.Studio;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The jobs that are reached by playing the game, through the example's scenes.</summary>
public class GameTests
{
    [Fact]
    public void TheSplashVideoEndsInATransitionToTheGame()
    {
        FreshPrefs();
        Program.Start(0);
        // At 2 s the splash is still up. By 4.5 s scene 0 has handed over to build index 1 and the
        // transition fade is back to 0.
        Do("wait 2");
        Assert.NotNull(Find("Splash"));

        Do("wait 2.5");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(Find("Splash"));
        Assert.NotNull(Find("InkDirector"));
        Assert.Equal(0f, Get<RawImage>("TransitionFade").color.a, 3);
    }

    [Fact]
    public void TheLanguageMenuOpensAfterItsDelayAndSetsEveryText()
    {
        Game(chooseEnglish: false);
        // At 1 s the menu is still fading in: EN's alpha is between 0.5 and 0.9 and the click does
        // not confirm a language.
        Do("wait 1", "click EN");
        Assert.False(LanguageConfig.selectionConfirm);
        Assert.InRange(Get<Image>("EN").color.a, 0.5f, 0.9f);

        // By 1.4 s the images are fully opaque and a click confirms English, which also relabels
        // the pause button.
        Do("wait 0.4");
        Assert.Equal(Color.white, Get<Image>("BR").color);
        Do("click EN");
        Assert.Equal(Languages.EN, LanguageConfig.SelectedLanguages);
        Assert.True(LanguageConfig.selectionConfirm);
        Assert.Equal("Pause", Get<TextMeshProUGUI>("PauseLabel").text);

        Do("wait 1", "click PauseButton");
        Assert.Null(Find("LanguageBackground"));
        // The pause menu is expected at 360 wide once English is chosen, and the language panel is
        // gone.
        Assert.Equal(360f, Get<RectTransform>("PauseMenu").sizeDelta.x);
    }

    [Fact]
    public void AReadingPicksACardAndHandsBackTheChosenOption()
    {
        Game();
        // Hovering the third card for 0.3 s raises it to y = -210.
        Do("wait 3", "enter Card(Clone) 3", "wait 0.3");
        Assert.Equal(-210f, Get<RectTransform>("Card(Clone)", 3).anchoredPosition.y, 1);

        Do("click Card(Clone) 3", "wait 1.5");
        var card = InkDirector.currentCardData;
        var picked = Find("Option(Clone)").transform.parent;
        // The picked card moves to the origin, shows the card's texture and holds one option
        // button per option.
        Assert.Equal(Vector2.zero, ((RectTransform)picked).anchoredPosition);
        Assert.Equal(card.image.texture, picked.GetComponent<RawImage>().texture);
        Assert.Equal(card.options.Count, picked.childCount);

        // Hovering an option shows its text in the info label.
        Do("enter Option(Clone) 2");
        Assert.Equal(card.options[1].text, Get<TextMeshProUGUI>("InfoText").text);
        // Clicking the second option saves choice index 1 and hides the card. It also appends the
        // client's name in blue, the card's screen name and the option text to the history.
        Assert.Contains("one-shot event:/SFX/SFX Gameplay/opcao_clique", Log("click Option(Clone) 2"));
        Assert.False(picked.gameObject.activeSelf);
        Assert.True(ChoicesManager.ChoiceAlreadySelected("Marinheiro", card.name, 1));
        Assert.EndsWith($"<color=#3366CC>The Sailor</color>\n{card.screenCardName}\n{card.options[1].text}", Get<TextMeshProUGUI>("HistoryText").text);
    }

    [Fact]
    public void TheHistoryOpensAndCloses()
    {
        Game();
        Do("click OpenHistory");
        Assert.Equal(1f, Get<CanvasGroup>("History").alpha);
        Assert.True(Get<CanvasGroup>("History").blocksRaycasts);

        Do("click CloseHistory");
        Assert.Equal(0f, Get<CanvasGroup>("History").alpha);
    }

    [Fact]
    public void TheEndScreenComesAfterTheLastClientAndItsQuitAsksFirst()
    {
        Game();
        ToOptions();
        // This plays through the second client. The end screen is still absent 0.9 s after the
        // last choice and is fully shown 1.2 s later.
        Do("click Option(Clone) 1", "wait 4.5", "click Card(Clone) 1", "wait 1.5", "click Option(Clone) 1", "wait 0.9");
        Assert.Null(Find("EndScreen"));

        Do("wait 1.2");
        Assert.Equal(1f, Get<CanvasGroup>("EndScreen").alpha);
        // Quitting from the end screen asks for confirmation with its own button rather than the
        // restart one.
        Do("click EndQuit");
        Assert.Null(Find("EndScreen"));
        Assert.NotNull(Find("ConfirmQuitFinal"));
        Assert.Null(Find("ConfirmRestart"));
    }

    [Fact]
    public void ThePauseMenuSwitchesPanelsAndClosesAll()
    {
        Game();
        Do("click PauseButton", "wait 0.5");
        // Half a second after pausing, the dimming fade is expected between 0.75 and 0.8.
        Assert.InRange(Get<Image>("PauseFade").color.a, 0.75f, 0.8f);

        Do("click CreditsButton");
        Assert.Null(Find("PauseMenu"));
        Do("click Back", "click ControlsButton");
        Assert.NotNull(Find("ControlsText"));
        Do("click Back", "click RestartButton");
        Assert.NotNull(Find("ConfirmRestart"));
        Assert.NotNull(Find("Cancel"));
        Assert.Null(Find("ConfirmQuit"));

        // Cancel closes the whole confirm screen, and Resume fades the pause menu and its fade out
        // within 0.5 s.
        Do("click Cancel");
        Assert.Null(Find("ConfirmScreen"));
        Do("click Resume", "wait 0.5");
        Assert.Null(Find("PauseMenu"));
        Assert.Null(Find("PauseFade"));
    }

    [Fact]
    public void RestartReloadsTheGameAndQuitEndsTheProgramAfterTheFade()
    {
        Game();
        var director = Get<InkDirector>("InkDirector");
        // Restart waits for its fade: the old director still exists at 0.9 s, and by 1.1 s it is
        // destroyed and a new one loaded. The new one skips the language menu, since a language
        // was already confirmed.
        Do("click PauseButton", "click RestartButton", "click ConfirmRestart", "wait 0.9");
        Assert.True(director);

        Do("wait 0.2");
        Assert.False(director);
        Assert.NotNull(Find("InkDirector"));
        Assert.Null(Find("LanguageBackground"));

        Do("click PauseButton", "click QuitButton", "click ConfirmQuit");
        // Program.Command returns true while the program runs. Quit ends it between 0.9 and 1.1 s
        // after confirming.
        Assert.True(Program.Command("wait 0.9"));
        Assert.False(Program.Command("wait 0.2"));
    }

    [Fact]
    public void VolumesAreSavedAndRestoredOnTheNextStart()
    {
        Game();
        Do("click PauseButton");
        // Moving the music slider sets the FMOD bus volume and saves the value under "MusicMixer".
        Assert.Contains("bus:/Master/Música volume 0.3", Log("slide VolumeMusic 0.3"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicMixer"));

        // On restart the saved 0.3 is applied to the bus and the slider. The master volume, never
        // saved, stays at 1.
        var log = Log(() => Program.Start(1));
        Do("wait 1", "click PauseButton");
        Assert.Equal(0.3f, Get<Slider>("VolumeMusic").value);
        Assert.Equal(1f, Get<Slider>("VolumeMaster").value);
        Assert.Contains("bus:/Master/Música volume 0.3", log);
    }

    [Fact]
    public void TheMusicPlaysOnceAcrossLoadsStopsFadesAndResumes()
    {
        Game();
        Program.Start(1);
        // Loading the scene again must not add a second music player.
        Assert.Single(Object.FindObjectsOfType<BGMPlayer>());
        var bgm = BGMPlayer.instance;
        // Reads the private static event instance by reflection to get its current volume.
        float Volume()
        {
            ((EventInstance)typeof(BGMPlayer).GetField("musicEventInstance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).getVolume(out var v);
            return v;
        }

        Assert.Contains("paused", Log(bgm.StopMusic));
        Assert.Equal(0f, Volume());
        // Resuming over 0.5 s gives a volume between 0.3 and 0.7 at 0.25 s and full volume by 0.55
        // s.
        bgm.ResumeMusic(0.5f);
        Do("wait 0.25");
        Assert.InRange(Volume(), 0.3f, 0.7f);
        Do("wait 0.3");
        Assert.Equal(1f, Volume());

        bgm.FadeStopMusic(0.5f);
        Do("wait 0.6");
        Assert.Equal(0f, Volume());

        // The Radio parameter is set to 0 at once and to 1 about a second later.
        Assert.Contains("parameter Radio = 0", Log(bgm.SetRadioEvent));
        Assert.Contains("parameter Radio = 1", Log("wait 1"));
    }

    [Fact]
    public void TheRoomIsClickableOnlyBetweenClientsAndTheBellRings()
    {
        Game();
        Do("wait 0.1");
        // While a client is present the room's buttons are off. Setting BackgroundIsInteractible
        // turns them on within 0.1 s.
        Assert.False(Get<Button>("Bell").interactable);
        Assert.False(Get<Button>("Lamp").interactable);
        Assert.False(Get<Button>("Frog").interactable);

        var room = Get<BackgroundObjects>("Room");
        room.BackgroundIsInteractible = true;
        Do("wait 0.1");
        Assert.True(Get<Button>("Radio").interactable);
        Assert.True(Get<Button>("Samambaia").interactable);
        Assert.True(Get<Button>("Frog").interactable);
        // Without a sprite the frog stays non-interactable even while the room is.
        Get<Image>("Frog").sprite = null;
        Do("wait 0.1");
        Assert.False(Get<Button>("Frog").interactable);

        var bell = Get<Animator>("Bell");
        // A pending trigger and a cleared bool make it possible to see that the click plays the
        // entry sound and sets Pressed a moment later, not at once.
        bell.SetTrigger("Pressed");
        bell.SetBool("Pressed", false);
        Assert.Contains("personagem_entra", Log("click Bell"));
        Assert.False(bell.GetBool("Pressed"));
        Do("wait 0.1");
        Assert.True(bell.GetBool("Pressed"));
        Assert.Contains("sininho_hover", Log("enter Bell"));
    }

    [Fact]
    public void TheRoomObjectsPlayAndUnlockTheirAchievements()
    {
        Game();
        SteamAchievements.DEBUG_LockSteamAchievement(0);
        SteamAchievements.DEBUG_LockSteamAchievement(2);
        Get<BackgroundObjects>("Room").BackgroundIsInteractible = true;

        // Hovering the frog unlocks achievement 02.
        Assert.Contains("ACHIEVEMENT_02 acquired", Log("enter Frog"));
        var fern = Get<Samambaia>("Samambaia");
        var ran = false;
        fern.SetAction(() => ran = true);
        // Clicking the fern runs the action given to SetAction, unlocks achievement 00, plays its
        // sound and starts its particles.
        var log = Log("click Samambaia");
        Assert.True(ran);
        Assert.Contains("ACHIEVEMENT_00 acquired", log);
        Assert.Contains("cenario_samambaia", log);
        Assert.True(Get<ParticleSystem>("Samambaia").isPlaying);
        Get<ParticleSystem>("Samambaia").Stop();
        // PlayParticlesWithoutSound restarts the particles without any one-shot sound.
        Assert.DoesNotContain("one-shot", Log(fern.PlayParticlesWithoutSound));
        Assert.True(Get<ParticleSystem>("Samambaia").isPlaying);

        // The radio's particles keep playing for about 17 s after a click: still on at 16.9 s, off
        // at 17.1 s.
        Do("click Radio", "wait 16.9");
        Assert.True(Get<ParticleSystem>("Radio").isPlaying);
        Do("wait 0.2");
        Assert.False(Get<ParticleSystem>("Radio").isPlaying);
    }

    [Fact]
    public void AchievementsChangeOnlyWhileSteamIsEnabledAndWhenTheStateChanges()
    {
        Game();
        SteamAchievements.DEBUG_LockSteamAchievement(5);
        var log = Log(() =>
        {
            // The second unlock is not a change of state, so only one set call is logged.
            SteamAchievements.UnlockSteamAchievement(5);
            SteamAchievements.UnlockSteamAchievement(5);
        });
        Assert.Single(log.Split("\n"), l => l.Contains("set ACHIEVEMENT_05"));
        Steamworks.SteamUserStats.GetAchievement("ACHIEVEMENT_05", out var unlocked);
        Assert.True(unlocked);

        SteamManager.Instance.steamEnabled = false;
        // With Steam disabled even a lock logs nothing. Re-enabled, a lock logs once, and a repeat
        // logs nothing.
        Assert.Empty(Log(() => SteamAchievements.DEBUG_LockSteamAchievement(5)));
        SteamManager.Instance.steamEnabled = true;
        Assert.Contains("ACHIEVEMENT_05 locked", Log(() => SteamAchievements.DEBUG_LockSteamAchievement(5)));
        Assert.Empty(Log(() => SteamAchievements.DEBUG_LockSteamAchievement(5)));
    }

    [Fact]
    public void TheScreenEffectsRun()
    {
        FreshPrefs();
        // Starting the scene sets the cursor.
        Assert.Contains("Cursor set to Cursor", Log(() => Program.Start(1)));
        Do("wait 1");
        // After 1 s the clock hand stands at 330° and the fan has turned about 90°.
        Assert.Equal(330f, Get<RectTransform>("Clock").eulerAngles.z, 1);
        Assert.InRange(Get<RectTransform>("Fan").localEulerAngles.z, 88f, 95f);
        Assert.Equal(0f, Get<CanvasGroup>("InfoLabel").alpha);
        Assert.Equal("", Get<TextMeshProUGUI>("InfoText").text);

        // Hovering Resume grows the highlight to height 10 within 0.3 s. Leaving removes it within
        // 0.2 s.
        Do("click PauseButton", "enter Resume", "wait 0.3");
        Assert.Equal(10f, Get<RectTransform>("Highlight").sizeDelta.y);
        Do("exit Resume", "wait 0.2");
        Assert.Null(Find("Highlight"));

        var player = Get<FMODAudioPlayer>("PauseButton");
        Assert.Contains("event:/SFX/UI/clique", Log(player.Play));
        // An empty event path plays nothing.
        player.eventPath = "";
        Assert.Empty(Log(player.Play));
    }

    [Fact]
    public void TheClientPortraitFadesInAndOut()
    {
        Game();
        Do("wait 0.25");
        var portrait = Get<ImageFadeEffect>("Client");
        // At 0.25 s the portrait is partway through its fade-in. By 0.55 s the fade is done and
        // the sprite is the current client's image.
        Assert.InRange(portrait.GetComponent<Image>().color.a, 0.2f, 0.9f);
        Assert.False(portrait.tweenComplete);
        Do("wait 0.3");
        Assert.True(portrait.tweenComplete);
        Assert.Equal(InkDirector.currentClient.image, portrait.GetComponent<Image>().sprite);

        // FadeOut completes within 0.6 s and deactivates the portrait.
        portrait.FadeOut();
        Do("wait 0.6");
        Assert.True(portrait.tweenComplete);
        Assert.False(portrait.gameObject.activeSelf);
    }
}
