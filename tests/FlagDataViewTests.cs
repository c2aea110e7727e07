/*
 * Checks that flagDataView lists saved user values as name=value lines spread over five text
 * objects, and that each SwitchOnOff call toggles the view and redraws those texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlagDataViewTests : EngineTest
{
    [Fact]
    public void SwitchOnOffRefreshesTextsAndToggles()
    {
        flagDataView viewer = new GameObject("flagDataView").AddComponent<flagDataView>();
        GameObject[] texts = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            texts[i] = new GameObject("text" + i);
            texts[i].AddComponent<Text>();
        }
        (viewer.textobj, viewer.textobj2, viewer.textobj3, viewer.textobj4, viewer.textobj5) = (texts[0], texts[1], texts[2], texts[3], texts[4]);
        viewer.view = new GameObject("view");
        viewer.view.SetActive(false);
        userDataUtil.setValue("F_PICK", "set", "1");
        userDataUtil.setValue("F_A", "set", "3");
        userDataUtil.setValue("F_B", "set", "-7");
        userDataUtil.setValue("F_C", "set", "16");
        userDataUtil.setValue("F_D", "set", "4");
        userDataUtil.setValue("F_E", "set", "5");
        // The view starts inactive, so the first call turns it on; the expected texts put F_A and
        // F_B in the first box and one name in each of the other boxes.
        viewer.SwitchOnOff();
        Assert.True(viewer.isOn());
        string[] expected = { "F_A=3\nF_B=-7\n", "F_C=16\n", "F_D=4\n", "F_E=5\n", "F_PICK=1\n" };
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(expected[i], texts[i].GetComponent<Text>().text);
        }
        userDataUtil.setValue("F_A", "set", "8");
        // Turning the view off still rereads the data: the changed value F_A=8 shows in the first
        // box.
        viewer.SwitchOnOff();
        Assert.False(viewer.isOn());
        Assert.Equal("F_A=8\nF_B=-7\n", texts[0].GetComponent<Text>().text);
    }
}
