// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            return floats.TryGetValue(propertyName, out float value) ? value : 0f;
        }
    }
}
