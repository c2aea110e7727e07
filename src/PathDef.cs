/*
 * Holds read-only strings for building asset locations: an AssetBundle file extension, bundle
 * subfolder names, character folder names, and sound folders for BGM, SE, and character or system
 * voices.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  規約：パス末尾「/」なし
/// </summary>
static class PathDef
{

    public static readonly string AbExt = ".ab";    // AssetBundle拡張子

    public static readonly List<string> AssetBundleSubFloder = new List<string>()
    {
        "BG",
        "EV",
        "IMG",
        "thumbnail",
        "EFF",
        "EX",
    };

    public static readonly string CharacterPath        = "Chara";
    public static readonly string CharacterOptionPath  = "Option";

    // サウンド関連
    public static readonly string BGMPath = "SOUND/BGM";
    /// <summary>
    /// SoundManager passes BGMPath, SEPath and the two voice paths to assetLoader.getAudioClip as
    /// the folder argument.
    /// </summary>
    public static readonly string SEPath  = "SOUND/SE";
    public static readonly string VoicePathCh  = "SOUND/VOICE/CH";
    public static readonly string VoicePathSys = "SOUND/VOICE/SYS";
}
