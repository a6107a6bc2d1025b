/*
 * Holds the chosen language as shared static state and pushes each change to registered text
 * objects. Objects join through AddObject, and assigning SelectedLanguages stores the value and
 * then calls OnChangeLanguage on every registered object in registration order.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public static class LanguageConfig
{
    private static Languages selectedLanguages;
    /// <summary>
    /// Set to true by the language menu's buttons once a choice is clicked.
    /// </summary>
    public static bool selectionConfirm = false;
    
    public static List<MultilanguageSceneObject> multilanguageObjects;

    public static void AddObject(MultilanguageSceneObject o)
    {
        if (multilanguageObjects is null)
        {
            multilanguageObjects = new List<MultilanguageSceneObject>();
        }
        
        multilanguageObjects.Add(o);
    }

    public static Languages SelectedLanguages
    {
        get => selectedLanguages;
        set
        {
            selectedLanguages = value;
            if (multilanguageObjects is null)
            {
                return;
            }

            for (int i = 0; i < multilanguageObjects.Count; i++)
            {
                multilanguageObjects[i].OnChangeLanguage();
            }
        }
    }
}
