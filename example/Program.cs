// The start: a console host that does the engine's part for this game. It registers the scenes,
// runs the stand-in's player loop and takes typed commands from standard input, one a line, as
// Unity takes the mouse (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Set by the Application.quitting handler and read by Main's loop and by Command's return
    /// values, so a quit raised during a command also ends input reading.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Start();
        string line;
        // Reading stops on the quit command, at end of input (ReadLine gives null) or once the
        // quit flag is set; the loop body is empty because Command does the work.
        while (!quit && (line = Console.ReadLine()) != null && Command(line)) { }
    }

    public static void Start(int buildIndex = 0)
    {
        // Scenes must be registered before LoadScene, which finds the scene by build index (0
        // builds the splash, 1 the game); one frame then runs before any command is read.
        Scenes.Register();
        Application.quitting += () => quit = true;
        // Cleared after subscribing, so a fresh Start can run even if an earlier run ended by
        // quitting.
        quit = false;
        UnityEngine.SceneManagement.SceneManager.LoadScene(buildIndex);
        PlayerLoop.Frame();
    }

    /// <summary>Runs one typed command; false once the program should end.</summary>
    public static bool Command(string line)
    {
        // Runs of spaces count as one, and a blank line does nothing and keeps the program
        // running.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                // For example 'wait 2.5' passes 2.5 to PlayerLoop.Run; the invariant culture makes
                // the dot the decimal mark whatever the system locale.
                PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return !quit;
            case "show":
                foreach (var root in Roots()) Show(root.transform, "");
                return true;
        }

        // The second word names the object, and except for slide an optional third word picks the
        // occurrence: 'click Back 2' takes the second active Back in hierarchy order, while in
        // 'slide VolumeMusic 0.5' the 0.5 is the value and the first VolumeMusic is used.
        var target = words.Length < 2 ? null : Find(words[1], words[0] != "slide" && words.Length > 2 ? int.Parse(words[2]) : 1);
        if (target == null)
        {
            Console.WriteLine($"No active object named '{(words.Length > 1 ? words[1] : "")}'");
            return true;
        }

        // Fresh event data for each command, tied to the current event system, which is null in
        // the splash scene because that scene builds none.
        var pointer = new PointerEventData(EventSystem.current);
        switch (words[0])
        {
            case "click":
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerClickHandler);
                break;
            case "enter":
                // The null check covers the splash scene; pointerOver records the object the
                // pointer is now over, and exit clears it.
                if (EventSystem.current) EventSystem.current.pointerOver = target;
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerEnterHandler);
                break;
            case "exit":
                if (EventSystem.current) EventSystem.current.pointerOver = null;
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerExitHandler);
                break;
            case "slide":
                // Setting the value raises the slider's onValueChanged when it changes, reaching
                // the listeners wired in Scenes, such as AudioSettings.SetMasterVolume.
                target.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            default:
                Console.WriteLine($"Unknown command '{words[0]}'");
                break;
        }
        // False when the command led to a quit, so Main stops reading.
        return !quit;
    }

    /// <summary>The n-th active object of that name, in hierarchy order.</summary>
    public static GameObject Find(string name, int n = 1) =>
        Roots().SelectMany(r => Walk(r.transform)).Where(t => t.name == name).Skip(n - 1).FirstOrDefault()?.gameObject;

    /// <summary>
    /// Top-level objects are those whose transform has no parent; Find and show start from each of
    /// them.
    /// </summary>
    static IEnumerable<GameObject> Roots() =>
        Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject);

    /// <summary>
    /// Depth-first with each parent before its children; an object whose activeSelf is false drops
    /// its whole subtree, so an active child under an inactive parent is not found.
    /// </summary>
    static IEnumerable<Transform> Walk(Transform t) => !t.gameObject.activeSelf ? Enumerable.Empty<Transform>()
        : Enumerable.Range(0, t.childCount).SelectMany(i => Walk(t.GetChild(i))).Prepend(t);

    /// <summary>Prints each active object that a canvas group does not hide, with its text, button and animator.</summary>
    static void Show(Transform t, string indent)
    {
        var group = t.GetComponent<CanvasGroup>();
        // An inactive object, or one whose canvas group alpha is exactly 0 (the history panel at
        // start), is skipped together with all its children.
        if (!t.gameObject.activeSelf || group && group.alpha == 0f) return;
        var text = t.GetComponent<TextMeshProUGUI>();
        var button = t.GetComponent<Button>();
        var animator = t.GetComponent<Animator>();
        // Line breaks in the text print as ' / ' so each object stays on one output line.
        Console.WriteLine(indent + t.name
            + (text && text.text != "" ? $" \"{text.text.Trim().Replace("\n", " / ")}\"" : "")
            + (button ? button.interactable ? " [clickable]" : " [not clickable]" : "")
            + (animator && animator.runtimeAnimatorController ? $" <{animator.runtimeAnimatorController.name}>" : ""));
        for (var i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
