namespace RedBlueGames.Tools.TextTyper
{
    /// <summary>
    /// A shake preset, found by its Name in a ShakeLibrary.
    /// </summary>
    [System.Serializable]
    public class ShakePreset
    {
        public string Name;
    }
}
