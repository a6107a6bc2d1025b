/*
 * Swaps a TextMeshPro text between its two language strings. Awake registers the object with
 * LanguageConfig so later language changes reach it, and OnEnable applies the current language
 * right away.
 */
using System;
using TMPro;
using UnityEngine;

public class MultilanguageSceneObject: MonoBehaviour
{
    private TextMeshProUGUI text;
    [TextArea]
    public string textBr;
    [TextArea]
    public string textEn;

    private void Awake()
    {
        Debug.Log("Awake textObject");
        text = GetComponent<TextMeshProUGUI>();
        // Without a TextMeshProUGUI the component removes itself and skips registering, so
        // language changes never reach it.
        if (text == null)
        {
            Destroy(this);
            return;
        }
        LanguageConfig.AddObject(this);
    }

    private void OnEnable()
    {
        Debug.Log("OnEnable textObject");
        OnChangeLanguage();
    }

    public void OnChangeLanguage()
    {
        switch (LanguageConfig.SelectedLanguages)
        {
            case Languages.BR:
                text.text = textBr;
                break;
            case Languages.EN:
                text.text = textEn;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
