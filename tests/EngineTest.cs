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
}
