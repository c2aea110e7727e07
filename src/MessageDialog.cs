using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's messages in the current language.
/// </summary>
public class MessageDialog
{
    private static readonly Dictionary<string, string> messages = new Dictionary<string, string>();

    /// <summary>
    /// Loads Resources/Localized/&lt;language&gt;/Message: a "key=text" line for each message.
    /// </summary>
    public static void ReloadLocalizedMsg()
    {
        LocalizedAssetMgr.eLanguage language = (LocalizedAssetMgr.eLanguage)LocalizedAssetMgr.Instance.GetLanguageIndexNow();
        TextAsset table = Resources.Load<TextAsset>("Localized/" + language + "/Message");
        messages.Clear();
        foreach (string line in table.text.Split('\n'))
        {
            int at = line.IndexOf('=');
            if (at > 0)
            {
                messages[line.Substring(0, at)] = line.Substring(at + 1).TrimEnd('\r');
            }
        }
    }
}
