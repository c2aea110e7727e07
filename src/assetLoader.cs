using UnityEngine;

/// <summary>
/// Loads the game's assets by name; an absent asset gives null.
/// </summary>
public static class assetLoader
{
    /// <summary>
    /// The first sprite of that name in the PathDef.AssetBundleSubFloder folders, in list order.
    /// </summary>
    public static Sprite getSprite(string name)
    {
        foreach (string folder in PathDef.AssetBundleSubFloder)
        {
            Sprite sprite = Resources.Load<Sprite>(folder + "/" + name);
            if (sprite != null)
            {
                return sprite;
            }
        }
        return null;
    }

    /// <summary>
    /// folder is one of the PathDef sound folders.
    /// </summary>
    public static AudioClip getAudioClip(string file, string folder)
    {
        return Resources.Load<AudioClip>(folder + "/" + file);
    }
}
