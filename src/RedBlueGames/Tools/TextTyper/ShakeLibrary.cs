using System.Collections.Generic;
using UnityEngine;

namespace RedBlueGames.Tools.TextTyper
{
    /// <summary>
    /// A ScriptableObject that is referenced by effects to load the settings for each given shake preset.
    /// </summary>
    [CreateAssetMenu(fileName = "ShakeLibrary", menuName = "Text Typer/Shake Library", order = 1)]
    public class ShakeLibrary : ScriptableObject
    {
        public List<ShakePreset> ShakePresets;

        /// <summary>
        /// Throws KeyNotFoundException when no name matches; check ContainsKey first for optional
        /// names.
        /// </summary>
        public ShakePreset this[string key]
        {
            get
            {
                var shakePreset = this.FindPresetOrNull(key);
                if (shakePreset == null)
                {
                    throw new KeyNotFoundException();
                }

                return shakePreset;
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
        private ShakePreset FindPresetOrNull(string key)
        {
            foreach (var preset in this.ShakePresets)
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
