using UnityEngine;

// Aconselho a usar se for tocar mais de uma vez.
public static class FMODAdresses
{
    /// <summary>
    /// Shared FMOD event paths, for events that are played from several places.
    /// </summary>
    public static string bellAddress = "event:/SFX/SFX Gameplay/sininho_hover";
    public static string motorcycleAddress = "";
}
