/*
 * Rich-text tag wrappers for TextMeshPro strings, and helpers that set or clear Steam achievements
 * by number when Steam is enabled.
 */
using UnityEngine;
using Steamworks;

public static class TMProUtilities
{
    public static string ColorText(string text, Color color)
    {
       // The hex code has no alpha, so red becomes <color=#FF0000>.
       return $"<color=#{ColorUtility.ToHtmlStringRGB(color)}>{text}</color>";
    }

    public static string BoldText(string text)
    {
        return $"<b>{text}</b>";
    }

    public static string ItalicText(string text)
    {
        return $"<i>{text}</i>";
    }

    public static string StrikethroughText(string text)
    {
        return $"<s>{text}</s>";
    }
}

public class SteamAchievements : MonoBehaviour
{
    static string FormatAsAPI(int ID)
    {
        // Pads the number to two digits: 0 gives ACHIEVEMENT_00 and 7 gives ACHIEVEMENT_07, while
        // 123 stays three digits.
        return "ACHIEVEMENT_" + ID.ToString("00");
    }

    public static void UnlockSteamAchievement(int ID)
    {
        if (!SteamManager.Instance.steamEnabled)
        {
            return;
        }
        var codeName = FormatAsAPI(ID);
        // Achievements that are already unlocked are skipped, so repeated calls don't set or store
        // them again. StoreStats sends the change to Steam.
        if (!TestSteamAchievement(codeName)) {
            SteamUserStats.SetAchievement(codeName);
            SteamUserStats.StoreStats();
            print("Achievement " + codeName + " acquired");
        }

    }

    public static void DEBUG_LockSteamAchievement(int ID)
    {
        if (!SteamManager.Instance.steamEnabled)
        {
            return;
        }
        var codeName = FormatAsAPI(ID);
        // Only clears an achievement that is currently unlocked.
        if (TestSteamAchievement(codeName)) {
            SteamUserStats.ClearAchievement(codeName);
            SteamUserStats.StoreStats();
            print("Achievement " + codeName + " locked");
        }
    }

   static bool TestSteamAchievement(string codeName)
    {
        SteamUserStats.GetAchievement(codeName, out bool completed);
        return completed;
    }
}
