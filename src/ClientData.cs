/*
 * Asset describing one client: a name for each language, a portrait, a color and the tarot cards
 * that may be drawn for them.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Client", menuName = "ScriptableObjects/Client")]
public class ClientData : ScriptableObject
{
    [SerializeField] private string nameBr;
    [SerializeField] private string nameEn;

    public string ClientName
    {
        get
        {
            // Any selected language other than BR or EN throws.
            switch (LanguageConfig.SelectedLanguages)
            {
                case Languages.BR:
                    return nameBr;
                case Languages.EN:
                    return nameEn;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
    public Sprite image;
    public Color clientColor;
    public List<TarotCardData> validCards;

    public TarotCardData GetRandomCard()
    {
        // Picks from validCards through the GetRandom extension.
        return validCards.GetRandom();
    }
}
