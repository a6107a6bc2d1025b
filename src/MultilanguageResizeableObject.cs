/*
 * Sets the RectTransform width to a per-language value while keeping its height. It does not
 * register with LanguageConfig, so it updates only on enable or when OnChangeLanguage is called
 * from elsewhere.
 */
using System;
using UnityEngine;

public class MultilanguageResizeableObject: MonoBehaviour
{
    [SerializeField] private float widthBr;
    [SerializeField] private float widthEn;

    private RectTransform rt;

    private void OnEnable()
    {
        rt = GetComponent<RectTransform>();
        OnChangeLanguage();
    }

    public void OnChangeLanguage()
    {
        switch (LanguageConfig.SelectedLanguages)
        {
            case Languages.BR:
                rt.sizeDelta = new Vector2(widthBr, rt.sizeDelta.y);
                break;
            case Languages.EN:
                rt.sizeDelta = new Vector2(widthEn, rt.sizeDelta.y);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
