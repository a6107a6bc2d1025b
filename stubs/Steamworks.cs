// Stand-in for the Steam client through Steamworks.NET: achievements are kept in memory for the run,
// with a line in the log when one is set or cleared. It is not Steam.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init() => true;
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> achieved = new HashSet<string>();

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            achieved.Add(pchName);
            Debug.Log("Steam: achievement set " + pchName);
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            achieved.Remove(pchName);
            Debug.Log("Steam: achievement cleared " + pchName);
            return true;
        }

        public static bool StoreStats() => true;
    }
}
