/*
 * Checks the script folder chosen for each language of LocalizedAssetMgr, and the file search
 * inside that folder on disk.
 */
using System.IO;
using UnityEngine;
using UnkLib;
using Xunit;

public class ScriptPathConverterTests : EngineTest
{
    private static LocalizedAssetMgr NewLanguageManager()
    {
        return new GameObject("LocalizedAssetMgr").AddComponent<LocalizedAssetMgr>();
    }

    [Fact]
    public void EachLanguageHasItsFolder()
    {
        LocalizedAssetMgr mgr = NewLanguageManager();
        Assert.Equal("AS_ja_jp/AS/", scriptPathConverter.GetLocalizedPath());
        // Each switch moves to the next language, and after the fourth switch it wraps back to
        // ja_jp.
        mgr.SwitchToNextLanguage();
        Assert.Equal("AS_en_us/AS/", scriptPathConverter.GetLocalizedPath());
        mgr.SwitchToNextLanguage();
        Assert.Equal("AS_zh_cn/AS/", scriptPathConverter.GetLocalizedPath());
        mgr.SwitchToNextLanguage();
        Assert.Equal("AS_zh_tw/AS/", scriptPathConverter.GetLocalizedPath());
        mgr.SwitchToNextLanguage();
        Assert.Equal("AS_ja_jp/AS/", scriptPathConverter.GetLocalizedPath());
    }

    [Fact]
    public void FindFileSearchesTheLanguageFolderTree()
    {
        NewLanguageManager().SwitchToNextLanguage();
        string folder = Path.Combine(AsReader.basePath, "SCRIPT", "AS_en_us", "AS", "sub");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "x.AS"), "");
        try
        {
            // The search looks into subfolders and returns the path relative to AsReader.basePath
            // with forward slashes; a name it cannot find gives an empty string.
            Assert.Equal("SCRIPT/AS_en_us/AS/sub/x.AS", scriptPathConverter.findFile("x"));
            Assert.Equal("", scriptPathConverter.findFile("missing"));
        }
        finally
        {
            // The whole SCRIPT tree is removed even when an assert fails, so later tests find no
            // leftover file.
            Directory.Delete(Path.Combine(AsReader.basePath, "SCRIPT"), true);
        }
    }
}
