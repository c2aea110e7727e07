using System;
using System.IO;
using UnkLib;
using System.Collections.Generic;
using UnityEngine;

public static class scriptPathConverter
{
    public static string GetLocalizedPath()
    {
        // Any language index that no case below matches keeps this Japanese folder.
        string path = "AS_ja_jp/AS/";
        switch((LocalizedAssetMgr.eLanguage)SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.GetLanguageIndexNow())
        {
            case LocalizedAssetMgr.eLanguage.en_us:
                path = "AS_en_us/AS/";
            break;
            case LocalizedAssetMgr.eLanguage.zh_cn:
                path = "AS_zh_cn/AS/";
            break;
            case LocalizedAssetMgr.eLanguage.zh_tw:
                path = "AS_zh_tw/AS/";
            break;
            // ja_jp will be default
        }
        return path;
    }

    public static string findFile(string scriptName)
    {
        // Root of every localized script folder; its length is cut off the found path below, so it
        // must stay the exact prefix of what is searched.
        string scriptPath = AsReader.basePath + "/SCRIPT/";
        string localizedPostFix = GetLocalizedPath();

        Debug.Log("Spec_FindFile Directory.EnumerateFiles AS特定開始" + String.Format("{0:yyyy/MM/dd H:mm:ss}", DateTime.Now));
        // Searches all subfolders for a file named exactly scriptName plus ".AS"; if several
        // match, which one comes first is not fixed.
        IEnumerable<string> files = Directory.EnumerateFiles( scriptPath  + localizedPostFix, scriptName  + ".AS", SearchOption.AllDirectories);
        Debug.Log("Spec_FindFile .ASファイル " + scriptName + " 検索終了" + String.Format("{0:yyyy/MM/dd H:mm:ss}", DateTime.Now));

        foreach (var file in files)
        {
            if (file.Contains(scriptName))
            {
                Debug.Log("FOUND!");
                // For example "<basePath>/SCRIPT/AS_en_us/AS/x/a.AS" becomes
                // "SCRIPT/AS_en_us/AS/x/a.AS", a path relative to basePath.
                return "SCRIPT/" + file.Substring(scriptPath.Length);
            }
        }
        // The empty string means no file was found.
        return "";
    }
}
