/*
 * Asset type for a tarot card: a display name, an image and a list of options. Each option's text
 * is picked from its BR or EN string by the current language every time it is read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "NewCard", menuName = "ScriptableObjects/TarotCard")]
    public class TarotCardData : ScriptableObject
    {
        /// <summary>
        /// FormerlySerializedAs keeps values that were saved under the old field name "name".
        /// </summary>
        [FormerlySerializedAs("name")] public string screenCardName;

        public Sprite image;
        public List<CardOptionInfo> options;
    }

    [System.Serializable]
    public class CardOptionInfo
    {
        [SerializeField] private string brOptionText;

        public string text => LanguageConfig.SelectedLanguages switch
        {
            Languages.BR => brOptionText,
            Languages.EN => enOptionText,
            _ => throw new System.ArgumentOutOfRangeException()
        };

        [SerializeField] private string enOptionText;
        public Vector2 position;
    }
