/*
 * On Awake, becomes the static Instance and records whether SteamAPI.Init succeeded.
 */
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static SteamManager Instance;
    public bool steamEnabled;

    private void Awake()
    {
        Instance = this;
        steamEnabled = SteamAPI.Init();
    }
}
