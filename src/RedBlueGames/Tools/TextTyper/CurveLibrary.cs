using System.Collections.Generic;
using UnityEngine;

namespace RedBlueGames.Tools.TextTyper
{
    /// <summary>
    /// A ScriptableObject that is referenced by effects to load the curves that are displayed for each given shake preset.
    /// </summary>
    [CreateAssetMenu(fileName = "CurveLibrary", menuName = "Text Typer/Curve Library", order = 1)]
    public class CurveLibrary : ScriptableObject
    {
        public List<CurvePreset> CurvePresets;

        /// <summary>
        /// Throws KeyNotFoundException when no name matches; check ContainsKey first for optional
        /// names.
        /// </summary>
        public CurvePreset this[string key]
        {
            get
            {
                var curvePreset = this.FindPresetOrNull(key);
                if (curvePreset == null)
                {
                    throw new KeyNotFoundException();
                }

                return curvePreset;
            }
        }

        public bool ContainsKey(string key)
        {
            return this.FindPresetOrNull(key) != null;
        }

        /// <summary>
        /// Linear scan where the first case-insensitive match wins, so duplicate names shadow later
        /// presets. A null key throws.
        /// </summary>
        private CurvePreset FindPresetOrNull(string key)
        {
            foreach (var preset in this.CurvePresets)
            {
                if (preset.Name.ToUpper() == key.ToUpper()) // Make searching case-insensitive, because why not
                {
                    return preset;
                }
            }

            return null;
        }
    }
}
