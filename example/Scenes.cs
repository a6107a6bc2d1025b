// The game's two scenes, built as the editor's scenes would hold them: the components of src/ with
// their serialized fields set (reflection stands for Unity's serializer), the buttons and event
// triggers wired, and the content that the project's assets hold. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Each build function creates the root objects (parent null) of one scene and wires them;
/// SceneManager runs the function registered under the loaded build index.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register(0, BuildSplash);
        SceneManager.Register(1, BuildGame);
    }

    static void BuildSplash()
    {
        var transition = Add<TransitionCanvas>("TransitionCanvas", null);
        Set(transition, "fadeImage", MakeGraphic<RawImage>("TransitionFade", transition.transform, Color.clear), "fadeDuration", 0.5f);
        var splash = Add<SplashScreenManager>("Splash", null);
        // The clip length is the splash video's running time in seconds.
        splash.GetComponent<VideoPlayer>().clip = new VideoClip { name = "Splash", length = 3 };
        Set(splash, "fadeImage", MakeGraphic<RawImage>("SplashFade", splash.transform, Color.black), "fadeDuration", 0.5f, "transitionCanvas", transition);
    }

    static void BuildGame()
    {
        // Built first so the game scene has a current event system for the pointer commands.
        Add<EventSystem>("EventSystem", null);
        Add<SteamManager>("SteamManager", null);
        Set(Add<BGMPlayer>("BGMPlayer", null), "musicEvent", "event:/Música/Tema", "radioParam", "Radio");
        Set(Add<CustomCursor>("Cursor", null), "cursorArrow", new Texture2D(32, 32) { name = "Cursor" });
        // A plain object with only a RectTransform, parent of all the game's UI.
        var canvas = Make("Canvas", null).transform;
        var director = Add<InkDirector>("InkDirector", canvas);
        var inkCommands = Add<InkCommands>("InkCommands", canvas);

        // Room
        var room = Add<BackgroundObjects>("Room", canvas);
        // The tick curve rises to 1.1 at 0.7 and settles at 1, so each step overshoots by a tenth
        // before landing; 12 divisions over a timeToFullCircle of 12 make each division 1.
        Set(Add<ClockPointer>("Clock", room.transform), "tickAnimation", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.7f, 1.1f), new Keyframe(1f, 1f)),
            "animationDuration", 0.3f, "divisions", 12, "timeToFullCircle", 12f);
        Set(Add<RotateTransform>("Fan", room.transform), "clockwise", true, "duration", 4f);
        // Clicking the bell calls room.RingBell, the same method InkDirector calls when a client
        // arrives; hovering plays the Bell component.
        room.bell = MakeButton("Bell", room.transform, room.RingBell).gameObject;
        room.bell.AddComponent<Animator>();
        On(room.bell, EventTriggerType.PointerEnter, room.bell.AddComponent<Bell>().Play);
        var fern = room.samambaia = MakeButton("Samambaia", room.transform, null).gameObject;
        var samambaia = Set(fern.AddComponent<Samambaia>(), "particleSystem", fern.AddComponent<ParticleSystem>());
        // UnityEvent listeners run in the order added, so a click calls OnClick before
        // PlayParticles.
        fern.GetComponent<Button>().onClick.AddListener(samambaia.OnClick);
        fern.GetComponent<Button>().onClick.AddListener(samambaia.PlayParticles);
        var radioButton = MakeButton("Radio", room.transform, inkCommands.PlayRadio);
        // The Radio component gets the same button whose click calls inkCommands.PlayRadio, and
        // InkCommands receives this Radio below.
        room.radio = Set(radioButton.gameObject.AddComponent<Radio>(), "button", radioButton, "particleSystem", radioButton.gameObject.AddComponent<ParticleSystem>());
        var frogButton = MakeButton("Frog", room.transform, null);
        var frogSprite = Blank("FrogFinal");
        // One sprite object serves as both the frog image's starting sprite and its
        // finalFrogSprite.
        frogButton.GetComponent<Image>().sprite = frogSprite;
        room.frog = Set(frogButton.gameObject.AddComponent<Frog>(), "finalFrogSprite", frogSprite, "frogImage", frogButton.GetComponent<Image>(),
            "animator", frogButton.gameObject.AddComponent<Animator>(), "button", frogButton);
        On(frogButton.gameObject, EventTriggerType.PointerEnter, room.frog.PlayAudio);
        room.lamp = MakeButton("Lamp", room.transform, null);
        // Names are matched exactly against the declared fields, so 'fadeDuraton' must be written
        // as the field is.
        Set(inkCommands, "fadeImage", MakeGraphic<Image>("ScreenFade", canvas, Color.clear), "fadeDuraton", 1f, "targetFade", 200f,
            "radio", room.radio, "motoEvent", "event:/SFX/SFX Cenario/moto");

        // Client and deck
        var client = Add<ImageFadeEffect>("Client", canvas);
        // Set returns the component, so the client image can be configured and then deactivated in
        // one chain; it starts hidden.
        Set(client, "fadeInDuration", 0.5f, "fadeOutDuration", 0.5f).gameObject.SetActive(false);
        var deck = Add<DeckManager>("Deck", canvas);
        var hands = MakeGraphic<Image>("Hands", deck.transform, Color.white);
        // The shuffle hands start inactive.
        hands.gameObject.SetActive(false);
        var infoLabel = Add<InfoLabel>("InfoLabel", canvas);
        Set(infoLabel, "infoDisplay", Text("InfoText", infoLabel.transform, "..."), "fadeDuration", 0.2f, "hideOnStart", true);
        var templates = Make("Templates", null);
        // Templates is an inactive root, so the card and option templates under it never take part
        // in play and stay out of Program's Find and show.
        templates.SetActive(false);
        Set(deck, "xPosLimit", 500f, "cardPrefab", CardTemplate(templates.transform, infoLabel), "shuffleAnimation", hands,
            "fadeImage", MakeGraphic<Image>("DeckFade", canvas, Color.clear), "targetFade", 128f, "smallScale", 0.5f, "largeScale", 1f,
            "handsFadeDuration", 0.3f, "animationHoldDuration", 0.5f, "slideInDuration", 0.4f, "openDuration", 0.4f,
            "highlightDuration", 0.3f, "revealDuration", 0.6f);

        // History
        var history = Add<HistoryManager>("History", canvas);
        // Alpha 0 with raycasts blocked keeps the history panel invisible and unclickable until
        // SetActivation(true).
        var historyGroup = history.gameObject.AddComponent<CanvasGroup>();
        historyGroup.alpha = 0f;
        historyGroup.blocksRaycasts = false;
        Set(history, "display", Text("HistoryText", history.transform, "..."), "canvasGroup", historyGroup);
        // The open button lives on the canvas, outside the hidden panel, while the close button
        // sits inside it.
        Say("HistoryLabel", MakeButton("OpenHistory", canvas, () => history.SetActivation(true)).transform, "Histórico", "History");
        MakeButton("CloseHistory", history.transform, () => history.SetActivation(false));

        // Pause menu, confirm overlay and end screen
        var pause = Add<PauseSceneElements>("Pause", canvas);
        var pauseButton = MakeButton("PauseButton", canvas, pause.OpenPause);
        // Added after OpenPause, so the click sound plays once the pause has been opened.
        pauseButton.onClick.AddListener(Set(pauseButton.gameObject.AddComponent<FMODAudioPlayer>(), "eventPath", "event:/SFX/UI/clique").Play);
        Say("PauseLabel", pauseButton.transform, "Pausa", "Pause");
        var pauseFade = MakeGraphic<Image>("PauseFade", pause.transform, Color.clear);
        // The menu's width follows the language: 420 for BR, 360 for EN.
        var pauseMenu = Set(Add<MultilanguageResizeableObject>("PauseMenu", pause.transform), "widthBr", 420f, "widthEn", 360f).transform;
        Say("PauseTitle", pauseMenu, "Pausado", "Paused");
        Highlighted("Resume", pauseMenu, pause.CloseAll);
        Highlighted("CreditsButton", pauseMenu, pause.OpenCredits);
        Highlighted("ControlsButton", pauseMenu, pause.OpenControls);
        Highlighted("RestartButton", pauseMenu, pause.OpenConfirmScreenRestart);
        Highlighted("QuitButton", pauseMenu, pause.OpenConfirmScreenQuitInterupt);
        var audioSettings = Add<AudioSettings>("AudioSettings", canvas);
        // Listeners are added as the sliders are made and the sliders are handed to AudioSettings
        // afterwards in the same call.
        Set(audioSettings, "masterVolumeSlider", MakeSlider("VolumeMaster", pauseMenu, audioSettings.SetMasterVolume),
            "musicVolumeSlider", MakeSlider("VolumeMusic", pauseMenu, audioSettings.SetMusicVolume),
            "sfxVolumeSlider", MakeSlider("VolumeSFX", pauseMenu, audioSettings.SetSFXVolume));
        var credits = Make("Credits", pause.transform);
        Say("CreditsText", credits.transform, "Um jogo de tarô.", "A tarot game.");
        // Both pages have a button named Back; as only the shown page is active, 'click Back'
        // reaches the visible one.
        MakeButton("Back", credits.transform, pause.ReturnToPause);
        var controls = Make("Controls", pause.transform);
        Say("ControlsText", controls.transform, "Clique nas cartas e nos objetos.", "Click the cards and the objects.");
        MakeButton("Back", controls.transform, pause.ReturnToPause);

        var endGame = Add<EndGameManager>("EndGame", canvas);
        var endScreen = Make("EndScreen", canvas, typeof(CanvasGroup));
        var thanks = Say("ThanksText", endScreen.transform, "Obrigado por jogar!", "Thank you for playing!");
        MakeButton("EndQuit", endScreen.transform, pause.OpenConfirmScreenQuitFinal);
        // The end screen's CanvasGroup is what EndGameManager fades, and the thanks text transform
        // is passed along with it.
        Set(endGame, "fadeOutObject", endScreen.GetComponent<CanvasGroup>(), "fadeDuration", 1f, "originalThanksText", thanks.transform);

        var confirm = Add<ConfirmOverlay>("ConfirmScreen", pause.transform);
        var panel = Make("ConfirmPanel", confirm.transform).transform;
        var cancel = MakeButton("Cancel", panel, pause.CloseConfirmScreen);
        // Cancel closes the overlay and then returns to the pause menu; CancelEnd closes it and
        // shows the end screen again.
        cancel.onClick.AddListener(pause.ReturnToPause);
        var cancelEnd = MakeButton("CancelEnd", panel, pause.CloseConfirmScreen);
        cancelEnd.onClick.AddListener(endGame.Show);
        // The two confirm quit buttons both call director.Quit; which of them the overlay shows
        // depends on the quit being from pause or from the end screen.
        Set(confirm, "mainPanel", panel.gameObject, "cancelButtonPause", cancel.gameObject, "cancelButtonEndGame", cancelEnd.gameObject,
            "restartButton", MakeButton("ConfirmRestart", panel, director.Restart).gameObject,
            "quitButtonInterupt", MakeButton("ConfirmQuit", panel, director.Quit).gameObject,
            "quitButtonFinal", MakeButton("ConfirmQuitFinal", panel, director.Quit).gameObject);
        var masterFade = MakeGraphic<Image>("MasterFade", pause.transform, Color.clear);
        Set(pause, "pauseObjects", pauseMenu.gameObject, "pauseFade", pauseFade, "masterFadeObject", masterFade.gameObject, "masterFade", masterFade,
            "fadeCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)), "creditsObject", credits, "controlsObject", controls,
            "confirmScreenObject", confirm.gameObject, "confirmOverlay", confirm, "endGameManager", endGame);
        // Deactivated only after all wiring is done; the Pause object itself stays active so its
        // buttons and fades keep working.
        foreach (var hidden in new[] { pauseMenu.gameObject, credits, controls, confirm.gameObject, endScreen }) hidden.SetActive(false);

        // Language menu
        var language = Add<LanguageController>("LanguageMenu", canvas);
        var background = MakeGraphic<Image>("LanguageBackground", language.transform, Color.black);
        var br = MakeButton("BR", background.transform, language.SetLanguageBR);
        Text("BRText", br.transform, "Português");
        var en = MakeButton("EN", background.transform, language.SetLanguageEN);
        Text("ENText", en.transform, "English");
        // Each language button also gets a plain text child naming its language.
        Set(language, "background", background, "buttons", new List<Button> { br, en });

        // Wired last because it refers to nearly every object built above.
        Set(director, "clients", Clients(), "timeBetweenClients", 1f, "masterFadeDuration", 1f, "languageController", language,
            "backgroundObjects", room, "clientImage", client, "historyManager", history, "deckManager", deck, "endGameManager", endGame,
            "pauseSceneElements", pause);
    }

    /// <summary>
    /// Builds the card prefab and, under it in the inactive Templates root, the option button
    /// prefab the card uses.
    /// </summary>
    static GameObject CardTemplate(Transform templates, InfoLabel infoLabel)
    {
        var option = MakeButton("Option", templates, null);
        // Program's show prints this controller name as <Option>.
        option.gameObject.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "Option" };
        var optionButton = Set(option.gameObject.AddComponent<TarotCardButton>(), "tmPro", Text("OptionText", option.transform, ""));
        // These fields are public, so they are assigned directly instead of through Set.
        optionButton.button = option;
        optionButton.rectTransform = (RectTransform)option.transform;
        optionButton.runtimeAnimatorController = new RuntimeAnimatorController { name = "OptionChosen" };
        optionButton.hoverEvent = "event:/SFX/SFX Gameplay/opcao_hover";
        optionButton.clickEvent = "event:/SFX/SFX Gameplay/opcao_clique";
        On(option.gameObject, EventTriggerType.PointerEnter, optionButton.OnSelect);
        On(option.gameObject, EventTriggerType.PointerExit, optionButton.OnDeselect);

        // Make attaches the listed components after a RectTransform, in the given order.
        var card = Make("Card", templates, typeof(RawImage), typeof(Animator), typeof(Card), typeof(SelectableComponent), typeof(Button));
        var selectable = Set(card.GetComponent<SelectableComponent>(), "highlightYoffset", 40f, "highlightDuration", 0.2f);
        card.GetComponent<Button>().onClick.AddListener(selectable.OnSubmit);
        On(card, EventTriggerType.PointerEnter, selectable.OnPointerEnter);
        On(card, EventTriggerType.PointerExit, selectable.OnPointerExit);
        // The card's option prefab is the Option button built above.
        var cardScript = Set(card.GetComponent<Card>(), "cardImage", card.GetComponent<RawImage>(), "backSprite", Blank("CardBack"),
            "infoLabel", infoLabel, "buttonPrefab", option.gameObject);
        cardScript.anim = card.GetComponent<Animator>();
        return card;
    }

    /// <summary>
    /// Two clients in fixed order, each with two valid cards; every card has two or three options.
    /// </summary>
    static List<ClientData> Clients() => new List<ClientData>
    {
        Client("Marinheiro", "O Marinheiro", "The Sailor", new Color(0.2f, 0.4f, 0.8f),
            Card("Estrela", "XVII - A Estrela",
                ("Siga a luz que te guia.", "Follow the light that guides you.", 0.3f, 0.7f),
                ("Descanse antes de partir.", "Rest before you set sail.", 0.7f, 0.3f)),
            Card("Lua", "XVIII - A Lua",
                ("Nem tudo é o que parece.", "Not everything is what it seems.", 0.5f, 0.8f),
                ("Confie nos seus sonhos.", "Trust your dreams.", 0.3f, 0.3f),
                ("Espere a maré virar.", "Wait for the tide to turn.", 0.7f, 0.3f))),
        Client("Florista", "A Florista", "The Florist", new Color(0.8f, 0.3f, 0.5f),
            Card("Sol", "XIX - O Sol",
                ("Dias claros virão.", "Clear days will come.", 0.3f, 0.6f),
                ("Cuide do que já floresceu.", "Tend what has already bloomed.", 0.7f, 0.6f)),
            Card("Torre", "XVI - A Torre",
                ("Deixe o velho cair.", "Let the old fall.", 0.5f, 0.7f),
                ("Reconstrua com calma.", "Rebuild slowly.", 0.5f, 0.3f),
                ("Peça ajuda.", "Ask for help.", 0.5f, 0.5f)))
    };

    static ClientData Client(string name, string nameBr, string nameEn, Color color, params TarotCardData[] cards)
    {
        // The two names go through Set, which also reaches non-public fields.
        var client = Set(ScriptableObject.CreateInstance<ClientData>(), "nameBr", nameBr, "nameEn", nameEn);
        client.name = name;
        client.image = Blank(name);
        client.clientColor = color;
        client.validCards = cards.ToList();
        return client;
    }

    static TarotCardData Card(string name, string screenName, params (string br, string en, float x, float y)[] options)
    {
        var card = ScriptableObject.CreateInstance<TarotCardData>();
        card.name = name;
        card.screenCardName = screenName;
        card.image = Blank(name);
        // Positions are filled in a second pass by index, relying on the options list keeping the
        // tuple order.
        card.options = options.Select(o => Set(new CardOptionInfo(), "brOptionText", o.br, "enOptionText", o.en)).ToList();
        for (var i = 0; i < options.Length; i++) card.options[i].position = new Vector2(options[i].x, options[i].y);
        return card;
    }

    /// <summary>
    /// A 1x1 texture named after the asset, with its pivot at the centre, so printed names still
    /// show which asset it is.
    /// </summary>
    static Sprite Blank(string name) => Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // RectTransform is put first so every built object is a UI object.
        var go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        go.transform.parent = parent;
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

    static T MakeGraphic<T>(string name, Transform parent, Color color) where T : Graphic
    {
        var graphic = Add<T>(name, parent);
        graphic.color = color;
        return graphic;
    }

    static TextMeshProUGUI Text(string name, Transform parent, string text)
    {
        var tmp = Add<TextMeshProUGUI>(name, parent);
        tmp.text = text;
        return tmp;
    }

    static MultilanguageSceneObject Say(string name, Transform parent, string br, string en)
    {
        var said = Make(name, parent, typeof(TextMeshProUGUI), typeof(MultilanguageSceneObject)).GetComponent<MultilanguageSceneObject>();
        said.textBr = br;
        said.textEn = en;
        return said;
    }

    static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        var button = Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        // A null action leaves the button without listeners, for buttons wired afterwards.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static void Highlighted(string name, Transform parent, UnityAction onClick)
    {
        var button = MakeButton(name, parent, onClick);
        var bar = MakeGraphic<Image>("Highlight", button.transform, Color.white);
        Set(button.gameObject.AddComponent<UITextHighlight>(), "highlightIcon", bar.gameObject, "duration", 0.2f);
    }

    static Slider MakeSlider(string name, Transform parent, UnityAction<float> onValueChanged)
    {
        var slider = Add<Slider>(name, parent);
        slider.onValueChanged.AddListener(onValueChanged);
        return slider;
    }

    static void On(GameObject target, EventTriggerType id, UnityAction action)
    {
        // An existing trigger is reused, so one object can take several entries, as the option
        // does for enter and exit.
        var trigger = target.GetComponent<EventTrigger>() ?? target.AddComponent<EventTrigger>();
        var entry = new EventTrigger.Entry { eventID = id };
        // The event data is ignored; the action takes no arguments.
        entry.callback.AddListener(_ => action());
        trigger.triggers.Add(entry);
    }

    /// <summary>Sets serialized fields by name, public or not, as the scene file would.</summary>
    static T Set<T>(T target, params object[] fields)
    {
        // Arguments come in name, value pairs: Set(fan, "clockwise", true, "duration", 4f) sets
        // two fields.
        for (var i = 0; i < fields.Length; i += 2)
        {
            var type = target.GetType();
            FieldInfo field;
            while ((field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null) type = type.BaseType;
            // A value whose type does not fit the field makes SetValue throw.
            field.SetValue(target, fields[i + 1]);
        }
        return target;
    }
}
