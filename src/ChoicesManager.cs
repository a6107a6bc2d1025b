/*
 * Records the tarot options the player has already picked as PlayerPrefs flags keyed by client,
 * card and option, plus a newline-separated list of those keys for debug output.
 */
using UnityEngine;

public class ChoicesManager
{
    private static string listTag = "List";
    
    public static void SaveChoice(string clientName, string cardName, int choice)
    {
        PlayerPrefs.SetInt(FormatTag(clientName, cardName, choice),1);
        AddToList(FormatTag(clientName, cardName, choice));
    }

    public static bool ChoiceAlreadySelected(string clientName, string cardName, int choice)
    {
        return PlayerPrefs.HasKey(FormatTag(clientName, cardName, choice));
    }
    
    private static string FormatTag(string clientName, string cardName, int choice)
    {
        // For client X, card Y and choice 3 the key is X_Y_03; choices of 100 or more print all
        // their digits.
        return clientName + '_' + cardName + '_' + choice.ToString("00");
    }

    public static void ResetPlayerPrefs()
    {
        Debug.Log("Reset all playerprefs");
        // Deletes every PlayerPrefs key, including the saved volume levels and the choice list.
        PlayerPrefs.DeleteAll();
    }

    public static void AddToList(string playerPrefText)
    {
        if (!PlayerPrefs.HasKey(listTag))
        {
            PlayerPrefs.SetString(listTag, string.Empty);
        }

        string text = PlayerPrefs.GetString(listTag);
        text += playerPrefText + "\n";
        PlayerPrefs.SetString(listTag, text);
    }

    public static void ShowList()
    {
        if (PlayerPrefs.HasKey(listTag))
        {
            Debug.Log("Player Prefs: \n" + PlayerPrefs.GetString(listTag));
        }
    }


}
