using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Each test starts on an empty world, with no save data and input not held.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        userDataUtil.clearSingleData();
        inputEvent.stopUpdate = false;
        scriptPlayer.pause = false;
    }

    /// <summary>
    /// Saves data as the game reads it back: XML in PlayerPrefs under its key.
    /// </summary>
    protected static void Save<T>(string key, T data)
    {
        StringWriter xml = new StringWriter();
        new XmlSerializer(typeof(T)).Serialize(xml, data);
        PlayerPrefs.SetString(key, xml.ToString());
    }
}
