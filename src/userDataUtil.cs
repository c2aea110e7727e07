using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The save data. The running play's named values are held in memory. The data shared by all
/// saves (the ending album flags) and the option data are XML in PlayerPrefs, read back whenever
/// their key has changed, with defaults while a key is absent.
/// </summary>
public static class userDataUtil
{
    public enum OPTION_MODE
    {
        NONE,
        LOADDIALOG,
        OPTIONDIALOG,
        FLOWMAP,
        KEYWORDDIALOG,
        ENDING,
    }

    /// <summary>
    /// Saved under OPTION_SAVEDATA_KEY. A volume level runs from 0 to 9.
    /// </summary>
    public class OptionData
    {
        public int BGMVolumeLV = 9;
        public int SEVolumeLV = 9;
        public int VoiceVolumeLV = 9;
        public bool isBGMSoftWhenVoicePlaying = true;
    }

    /// <summary>
    /// Saved under ALL_SAVEDATA_KEY.
    /// </summary>
    public class AllData
    {
        public List<string> endingAlbumFlags = new List<string>();
    }

    public const string ALL_SAVEDATA_KEY = "ALL_SAVEDATA";
    public const string SINGLE_SAVEDATA_KEY = "SINGLE_SAVEDATA_";
    public const string OPTION_SAVEDATA_KEY = "OPTION_SAVEDATA";
    public const int SAVEDATA_MAX = 99;
    private const string TITLE_BGM_NAME = "BGM01";

    /// <summary>
    /// The title's last chosen menu item; negative until one is chosen.
    /// </summary>
    public static int selectedMenuItem = -1;
    /// <summary>
    /// The save slot to load; -1 starts a new play.
    /// </summary>
    public static int LoadSaveDataIndex = -1;
    public static string start_script_name = "";
    public static OPTION_MODE optionModeSelect = OPTION_MODE.NONE;

    private static readonly SortedDictionary<string, int> singleData = new SortedDictionary<string, int>(System.StringComparer.Ordinal);
    private static string optionXml;
    private static OptionData optionData = new OptionData();
    private static string allXml;
    private static AllData allData = new AllData();

    public static OptionData optionSaveData
    {
        get
        {
            return Load(OPTION_SAVEDATA_KEY, ref optionXml, ref optionData);
        }
    }

    private static T Load<T>(string key, ref string loadedXml, ref T data) where T : new()
    {
        string xml = PlayerPrefs.GetString(key, null);
        if (xml != loadedXml)
        {
            loadedXml = xml;
            data = (xml == null) ? new T() : (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }
        return data;
    }

    public static bool cotains(string key)
    {
        return singleData.ContainsKey(key);
    }

    /// <summary>
    /// A name never set gives 0.
    /// </summary>
    public static int getValue(string key)
    {
        int value;
        singleData.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// op "set" stores the value, a number or a constant's name, under key.
    /// </summary>
    public static void setValue(string key, string op, string value)
    {
        switch (op)
        {
            case "set":
                singleData[key] = constValue.GetIntValue(value);
                break;
        }
    }

    public static void clearSingleData()
    {
        singleData.Clear();
    }

    public static string GetTitleBMGName()
    {
        return TITLE_BGM_NAME;
    }

    public static bool checkEndingAlbumFlag(string flag)
    {
        return Load(ALL_SAVEDATA_KEY, ref allXml, ref allData).endingAlbumFlags.Contains(flag);
    }

    /// <summary>
    /// Lists the running play's values as "NAME=value" lines in name order, an even share in
    /// each of the five texts.
    /// </summary>
    public static void getAllFlag(ref string text1, ref string text2, ref string text3, ref string text4, ref string text5)
    {
        string[] texts = { "", "", "", "", "" };
        int i = 0;
        foreach (KeyValuePair<string, int> pair in singleData)
        {
            texts[i * texts.Length / singleData.Count] += pair.Key + "=" + pair.Value + "\n";
            i++;
        }
        text1 = texts[0];
        text2 = texts[1];
        text3 = texts[2];
        text4 = texts[3];
        text5 = texts[4];
    }
}
