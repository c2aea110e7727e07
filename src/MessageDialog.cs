using UnityEngine;

/// <summary>
/// The game's messages in the current language.
/// </summary>
public class MessageDialog
{
    private static string messageText;

    /// <summary>
    /// Loads the table Resources/Localized/&lt;language&gt;/Message.
    /// </summary>
    public static void ReloadLocalizedMsg()
    {
        LocalizedAssetMgr.eLanguage language = (LocalizedAssetMgr.eLanguage)LocalizedAssetMgr.Instance.GetLanguageIndexNow();
        messageText = Resources.Load<TextAsset>("Localized/" + language + "/Message").text;
    }
}
