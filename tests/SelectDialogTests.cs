/*
 * Builds a choice dialog with four buttons and drives it through EngineHost with keys, the mouse
 * and the pause flag. The tests check which button is lit, which index getSelect reports, what
 * saving and closing return, and how the look setters change every button. Build adds an
 * inputEvent and a SoundManager object, shows the choices, and steps one frame before any test
 * input.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectDialogTests : EngineTest
{
    private static readonly Vector3 OverButton2 = new Vector3(960, 340, 0); // 200 below the canvas centre
    private selectDialogControl dialog;

    private static selectDialogControl Build(string choices)
    {
        new GameObject("inputEvent").AddComponent<inputEvent>();
        new GameObject("SoundManager").AddComponent<SoundManager>();
        selectDialogControl dialog = new GameObject("dialog").AddComponent<selectDialogControl>();
        dialog.backgroundBase = new GameObject("background");
        dialog.backgroundBase.AddComponent<Image>();
        dialog.buttonGroupBase = new GameObject("buttonGroup");
        dialog.buttonGroupBase.AddComponent<ButtonGroup>();
        for (int i = 0; i < 4; i++)
        {
            GameObject button = new GameObject("button" + i);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            // Buttons sit 100 apart going down from the dialog origin, so button 2 is at -200, the
            // point OverButton2 aims at.
            button.transform.localPosition = new Vector3(0, -100 * i, 0);
            GameObject label = new GameObject("label" + i);
            label.AddComponent<Text>();
            label.transform.SetParent(button.transform);
            button.transform.SetParent(dialog.transform);
            dialog.buttonObjList.Add(button);
        }
        dialog.backgroundBase.transform.SetParent(dialog.transform);
        dialog.buttonGroupBase.transform.SetParent(dialog.transform);
        // The dialog starts inactive; showDailog is what switches it on, as the first test checks.
        dialog.gameObject.SetActive(false);
        dialog.showDailog(new commandSet { message = choices });
        EngineHost.Step();
        return dialog;
    }

    private static void Press(KeyCode key)
    {
        EngineHost.PressKey(key);
        EngineHost.Step();
    }

    private Text Label(int i)
    {
        return dialog.buttonObjList[i].transform.GetComponentInChildren<Text>();
    }

    private void AssertLit(int lit)
    {
        for (int i = 0; i < 3; i++)
        {
            // A lit button is white and the others are 0.5 grey; only the first three buttons are
            // checked, since the tests show three choices.
            Assert.Equal(i == lit ? Color.white : new Color(0.5f, 0.5f, 0.5f), dialog.buttonObjList[i].GetComponent<Image>().color);
        }
    }

    [Fact]
    public void ShowsChoicesAndKeysMoveAndPick()
    {
        dialog = Build("A\nB\nC\n");
        Assert.True(dialog.gameObject.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            Assert.True(dialog.buttonObjList[i].activeSelf);
            Assert.Equal("ABC"[i].ToString(), Label(i).text);
        }
        // Three lines of text give three buttons, and the fourth stays hidden.
        Assert.False(dialog.buttonObjList[3].activeSelf);
        AssertLit(0);
        Press(KeyCode.DownArrow);
        AssertLit(1);
        // Moving the highlight picks nothing: getSelect stays -1 until Return is pressed.
        Assert.Equal(-1, dialog.getSelect());
        Press(KeyCode.Return);
        Assert.Equal(1, dialog.getSelect());
        // The pick sound may land on either SE channel, so both are accepted.
        Assert.True(SoundManager.Instance.IsSEPlaying(0) || SoundManager.Instance.IsSEPlaying(1));
    }

    [Fact]
    public void HighlightStopsAtBothEnds()
    {
        dialog = Build("A\nB\nC\n");
        Press(KeyCode.UpArrow);
        AssertLit(0);
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        AssertLit(2);
    }

    [Fact]
    public void MouseHoverMovesHighlightAndClickPicks()
    {
        dialog = Build("A\nB\nC\n");
        Input.mousePosition = OverButton2;
        EngineHost.Run(2 / 60f);
        // Hovering over button 2 lights it without picking it; only the mouse press picks.
        AssertLit(2);
        Assert.Equal(-1, dialog.getSelect());
        EngineHost.PressMouseButton(0);
        EngineHost.Step();
        Assert.Equal(2, dialog.getSelect());
        dialog.closeDailog("", "");
        // After closing and showing new choices with the mouse moved away, the highlight is back
        // on the first button, so Return picks 0.
        Input.mousePosition = default;
        dialog.showDailog(new commandSet { message = "X\nY\n" });
        EngineHost.Step();
        Press(KeyCode.Return);
        Assert.Equal(0, dialog.getSelect());
    }

    [Fact]
    public void PauseTakesNoInput()
    {
        dialog = Build("A\nB\nC\n");
        // While scriptPlayer.pause is set, keys, hover and clicks all leave the highlight on 0
        // with nothing picked.
        scriptPlayer.pause = true;
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Input.mousePosition = OverButton2;
        EngineHost.PressMouseButton(0);
        EngineHost.Run(2 / 60f);
        AssertLit(0);
        Assert.Equal(-1, dialog.getSelect());
    }

    [Fact]
    public void SaveStoresThePickAndCloseReturnsItsLabel()
    {
        dialog = Build("A\nB\nC\n");
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        // Saving writes the picked index 2 to user data and clears getSelect back to -1.
        dialog.saveSelected("SD_PICK");
        Assert.Equal(2, userDataUtil.getValue("SD_PICK"));
        Assert.Equal(-1, dialog.getSelect());
        // Closing with that key returns the label at the saved index with all whitespace removed,
        // so the third label becomes LabelC. With an empty key the result is an empty string.
        // Either way the dialog is hidden.
        Assert.Equal("LabelC", dialog.closeDailog("SD_PICK", "LabelA\nLabelB\n\t Label C \n"));
        Assert.False(dialog.gameObject.activeSelf);
        dialog.showDailog(new commandSet { message = "A\n" });
        Assert.Equal("", dialog.closeDailog("", "LabelA\n"));
        Assert.False(dialog.gameObject.activeSelf);
    }

    [Fact]
    public void LooksApplyToEveryButton()
    {
        dialog = Build("A\nB\nC\n");
        dialog.SetButtonSprite("blank");
        // The font size 25 is expected back as 37, which matches 25 × 1.5 with the fraction
        // dropped.
        dialog.SetTextFontSize("25");
        dialog.SetButtonTextColor(Color.black);
        // All four buttons are checked here, including the hidden one.
        for (int i = 0; i < 4; i++)
        {
            Image image = dialog.buttonObjList[i].GetComponent<Image>();
            Assert.Equal(("blank", Image.Type.Sliced), (image.sprite.name, image.type));
            Assert.Equal((37, Color.black), (Label(i).fontSize, Label(i).color));
        }
    }

    [Fact]
    public void BackgroundAlphaStaysZeroUntilShown()
    {
        dialog = Build("A\n");
        Image background = dialog.backgroundBase.GetComponent<Image>();
        dialog.SetBackgroundColor(new Color(0.2f, 0.4f, 0.6f, 0.8f));
        // While the background alpha is 0, the colour's own alpha is not used. After
        // SetBackgroundAlpha("1"), a later SetBackgroundColor applies its alpha 0.8 as given.
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0), background.color);
        dialog.SetBackgroundAlpha("1");
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1), background.color);
        dialog.SetBackgroundColor(new Color(0.1f, 0.3f, 0.5f, 0.8f));
        Assert.Equal(new Color(0.1f, 0.3f, 0.5f, 0.8f), background.color);
    }
}
