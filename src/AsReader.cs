using UnityEngine;

namespace UnkLib
{
    /// <summary>
    /// The reader of the game's scripts. basePath is the game data folder, which holds
    /// SCRIPT/AS_&lt;language&gt;/AS/.
    /// </summary>
    public class AsReader
    {
        public static string basePath = Application.streamingAssetsPath;
    }
}
