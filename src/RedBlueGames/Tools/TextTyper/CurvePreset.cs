namespace RedBlueGames.Tools.TextTyper
{
    /// <summary>
    /// A curve preset, found by its Name in a CurveLibrary.
    /// </summary>
    [System.Serializable]
    public class CurvePreset
    {
        public string Name;
    }
}
