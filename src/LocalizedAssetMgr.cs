/*
 * Keeps the current language as an enum and starts asynchronous loads of the Option, Common and
 * Album text assets from a folder named after that language. Each Is...Loaded check reports
 * whether that group's last request has finished, so the matching Reload call has to come first;
 * before it, the request is null.
 */
using UnityEngine;

/// <summary>
/// Holds the current language and loads each asset group of it from Resources/Localized/&lt;language&gt;/.
/// </summary>
public class LocalizedAssetMgr : SingletonMonoBehaviour<LocalizedAssetMgr>
{
    public enum eLanguage
    {
        ja_jp,
        en_us,
        zh_cn,
        zh_tw,
    }

    private const int LANGUAGE_NUM = 4;

    private eLanguage language = eLanguage.ja_jp;
    private ResourceRequest optionRequest;
    private ResourceRequest commonRequest;
    private ResourceRequest albumRequest;

    public int GetLanguageIndexNow()
    {
        return (int)language;
    }

    /// <summary>
    /// The next language in enum order, wrapping to the first.
    /// </summary>
    public void SwitchToNextLanguage()
    {
        // zh_tw (3) wraps to (3+1)%4 = 0, ja_jp. LANGUAGE_NUM has to equal the enum's member
        // count.
        language = (eLanguage)(((int)language + 1) % LANGUAGE_NUM);
    }

    public void ReloadOptionAsset()
    {
        optionRequest = LoadGroup("Option");
    }

    public void ReloadCommonAsset()
    {
        commonRequest = LoadGroup("Common");
    }

    public void ReloadAlbumAsset()
    {
        albumRequest = LoadGroup("Album");
    }

    public bool IsOptionLoaded()
    {
        return optionRequest.isDone;
    }

    public bool IsCommonLoaded()
    {
        return commonRequest.isDone;
    }

    public bool IsAlbumLoaded()
    {
        return albumRequest.isDone;
    }

    private ResourceRequest LoadGroup(string group)
    {
        // The enum's name forms the path: en_us with Common loads Localized/en_us/Common.
        // Switching language does not reload any group by itself.
        return Resources.LoadAsync<TextAsset>("Localized/" + language + "/" + group);
    }
}
