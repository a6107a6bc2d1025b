/*
 * Runs the language selection menu. OnEnable hides the buttons behind a dimmed backdrop,
 * ShowButtons fades them in and arms them, and a click raises the confirm flag and fades
 * everything out. The language itself is written through SetLanguageBR or SetLanguageEN, which go
 * through LanguageConfig so registered texts refresh. QuickHideMenus skips the fades and hides
 * everything at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguageController : MonoBehaviour
{
    [SerializeField] private Image background;
    [SerializeField] private List<Button> buttons;

    /// <summary>
    /// Every button starts transparent and unclickable, so nothing can be chosen until ShowButtons
    /// finishes.
    /// </summary>
    private void OnEnable()
    {
        for (var i = 0; i < buttons.Count; i++)
        {
            buttons[i].interactable = false;
            buttons[i].GetComponent<Image>().color = Color.clear;
        }

        background.color = new Color(0f, 0f, 0f, 0.8f);
    }

    public void QuickHideMenus()
    {
        for (var i = 0; i < buttons.Count; i++)
        {
            buttons[i].interactable = false;
            buttons[i].GetComponent<Image>().color = Color.clear;
        }

        background.color = Color.clear;
        background.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades the buttons in over about 1.33 seconds of frame time. Then it makes every button
    /// clickable and wires each click to confirm the choice and fade the menu out.
    /// </summary>
    public IEnumerator ShowButtons()
    {
        // t grows by deltaTime / 1.33 each frame. At 60 fps that is about 0.0125, so the fade
        // takes roughly 80 frames. The loop stops just short of 1, which is why the final color is
        // set after it.
        var duration = 1.33f;
        var t = 0f;
        // Every button fades from the first button's color, which is clear after OnEnable.
        var initColor = buttons[0].GetComponent<Image>().color;
        var finalColor = Color.white;
        while (t < 1f)
        {
            for (var i = 0; i < buttons.Count; i++)
            {
                buttons[i].GetComponent<Image>().color = Color.Lerp(initColor, finalColor, t);
            }

            t += Time.deltaTime / duration;
            yield return null;
        }

        for (var i = 0; i < buttons.Count; i++)
        {
            var img = buttons[i].GetComponent<Image>();
            img.color = finalColor;
            buttons[i].interactable = true;
            // Listeners are added only after the fade ends. Each click raises the shared confirm
            // flag and starts the fade-out.
            buttons[i].onClick.AddListener(() => { LanguageConfig.selectionConfirm = true; });
            buttons[i].onClick.AddListener(() => { StartCoroutine(HideLanguageSelection()); });
        }
    }

    IEnumerator HideButtons(float duration)
    {
        var t = 0f;
        Color startColor = buttons[0].GetComponent<Image>().color;
        Color finalColor = Color.clear;
        while (t < 1f)
        {
            for (var i = 0; i < buttons.Count; i++)
            {
                buttons[i].GetComponent<Image>().color = Color.Lerp(startColor, finalColor, t);
            }

            t += Time.deltaTime / duration;
            yield return null;
        }

        for (var i = 0; i < buttons.Count; i++)
        {
            var img = buttons[i].GetComponent<Image>();
            buttons[i].interactable = false;
            img.color = finalColor;
        }
    }

    IEnumerator HideLanguageSelection()
    {
        var duration = 0.63f;
        var t = 0f;
        var startColor = background.color;
        var finalColor = Color.clear;
        // The buttons fade over 0.8 x 0.63 = 0.504 s, so they are gone before the 0.63 s backdrop
        // fade completes.
        StartCoroutine(HideButtons(duration * 0.8f));
        while (t < 1f)
        {
            background.color = Color.Lerp(startColor, finalColor, t);
            t += Time.deltaTime / duration;
            yield return null;
        }

        background.gameObject.SetActive(false);
    }

    private void SetLanguage(Languages value)
    {
        LanguageConfig.SelectedLanguages = value;
    }

    public void SetLanguageBR()
    {
        SetLanguage(Languages.BR);
    }

    public void SetLanguageEN()
    {
        SetLanguage(Languages.EN);
    }
}
