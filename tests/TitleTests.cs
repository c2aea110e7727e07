/*
 * Drives the title scene through a simulated engine host and checks its intro, menu navigation,
 * the scene change each menu item starts, the language toggle, the idle demo video and save
 * deletion. Every test builds the scene through Open, which first seeds a private static intro
 * flag by reflection and the stored menu selection. Time is then advanced in seconds with
 * EngineHost.Run or by single frames with EngineHost.Step. EngineHost.Reset starts a fresh case,
 * but the static intro flag survives it, and the once-per-run test depends on that.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests : EngineTest
{
    /// <summary>
    /// introPlayed null leaves the intro flag as the last run left it.
    /// </summary>
    private static TitleScene Open(int storedItem = -1, bool? introPlayed = true)
    {
        // Null skips the write, so the flag keeps whatever the previous open or intro left, even
        // across EngineHost.Reset.
        if (introPlayed != null)
        {
            // True makes the scene start at the menu with no intro; false forces the intro to
            // play.
            typeof(TitleController).GetField("isTitleAnimPlayed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, introPlayed);
        }
        // -1 means no stored item, and the menu then selects item 0 once it is ready; a stored
        // submenu item such as 6 reopens the submenu.
        userDataUtil.selectedMenuItem = storedItem;
        TitleScene scene = TitleScene.Build();
        EngineHost.Step();
        // With the intro forced, no time runs, so tests observe it from its first frame; otherwise
        // 1.5 s lets the menu settle before any input.
        EngineHost.Run(introPlayed == false ? 0f : 1.5f);
        return scene;
    }

    /// <summary>
    /// The default 0.6 s lets the menu finish reacting; tests pass 0 and then Step to inspect the
    /// frame in which the key is handled.
    /// </summary>
    private static void Press(KeyCode key, float seconds = 0.6f)
    {
        EngineHost.PressKey(key);
        EngineHost.Run(seconds);
    }

    /// <summary>
    /// Move sounds may play on either SE channel, 0 or 1, so both are checked.
    /// </summary>
    private static bool AnySePlaying()
    {
        return SoundManager.Instance.IsSEPlaying(0) || SoundManager.Instance.IsSEPlaying(1);
    }

    /// <summary>
    /// These are the end values of the intro, whether it runs out or is skipped: background at the
    /// origin, fully white, logo opaque.
    /// </summary>
    private static void AssertIntroEnded(TitleScene scene)
    {
        Assert.Equal(new Vector2(0f, 0f), ((RectTransform)scene.background.transform).anchoredPosition);
        Assert.Equal(Color.white, scene.background.color);
        Assert.Equal(1f, scene.logo.color.a);
    }

    [Fact]
    public void StartUpPlaysTheIntroThenShowsTheMainMenu()
    {
        TitleScene scene = Open(-1, false);
        Assert.Equal("BGM01", SoundManager.Instance.GetPlayingBGM());
        Assert.True(SoundManager.Instance.IsBGMPlaying(0));
        // At 5 s the background is still sliding near y -540 and the logo is invisible; at 10.5 s
        // the logo is about half faded in and nothing is selected yet.
        EngineHost.Run(5f);
        Assert.InRange(((RectTransform)scene.background.transform).anchoredPosition.y, -560f, -520f);
        Assert.True(scene.background.color.r >= 1f);
        Assert.Equal(0f, scene.logo.color.a);
        EngineHost.Run(5.5f);
        Assert.InRange(scene.logo.color.a, 0.4f, 0.6f);
        Assert.Equal(-1, scene.SelectedItem());
        // By 12.5 s the intro has ended, the voice plays and item 0 is selected.
        EngineHost.Run(2f);
        AssertIntroEnded(scene);
        Assert.Equal(360f, scene.logo.transform.localPosition.x);
        Assert.True(scene.flower.gameObject.activeSelf);
        Assert.NotNull(scene.flower.GetComponentInChildren<Image>());
        Assert.True(SoundManager.Instance.IsThisVoicePlaying("SYS_VOICE_01"));
        Assert.Equal(0, scene.SelectedItem());
        // An unselected button keeps full scale at alpha 0.5, while the selected one shows alpha
        // 1.
        Assert.Equal(Vector3.one, scene.buttons[4].transform.localScale);
        Assert.Equal(0.5f, scene.buttons[4].GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void ReturnOrClickSkipsTheIntroWhichPlaysOncePerRun()
    {
        // Return and a left click are each tried from a fresh host, two seconds into the intro.
        foreach (bool click in new[] { false, true })
        {
            EngineHost.Reset();
            TitleScene scene = Open(-1, false);
            EngineHost.Run(2f);
            if (click)
            {
                EngineHost.PressMouseButton(0);
            }
            else
            {
                EngineHost.PressKey(KeyCode.Return);
            }
            // One frame is enough: the skip jumps straight to the intro's end state.
            EngineHost.Step();
            AssertIntroEnded(scene);
            EngineHost.Run(1.5f);
            Assert.Equal(0, scene.SelectedItem());
        }
        EngineHost.Reset();
        // The skip set the flag, so reopening with null shows no intro: the background is already
        // white and stored item 6 reopens the submenu.
        TitleScene again = Open(6, null);
        Assert.Equal(Color.white, again.background.color);
        Assert.Equal(6, again.SelectedItem());
        Assert.True(again.subMenu.activeSelf);
    }

    [Fact]
    public void EndingFlagPicksTheSecondBackgroundAndDemo()
    {
        // The ending flag SSF_END_32 in the saved all-data selects background title_bg_1 and demo
        // clip DEMO2.
        userDataUtil.AllData all = new userDataUtil.AllData();
        all.endingAlbumFlags.Add("SSF_END_32");
        Save(userDataUtil.ALL_SAVEDATA_KEY, all);
        TitleScene scene = Open();
        Assert.Equal("title_bg_1", scene.background.sprite.name);
        EngineHost.Run(46f);
        Assert.Equal("DEMO2", scene.video.clip.name);
    }

    [Fact]
    public void UpAndDownStayInTheMenuShownAndHoverSelects()
    {
        TitleScene scene = Open();
        // Up on item 0 stays at 0, so the menu does not wrap.
        Press(KeyCode.UpArrow);
        Assert.Equal(0, scene.SelectedItem());
        Press(KeyCode.DownArrow, 0f);
        EngineHost.Step();
        Assert.True(AnySePlaying());
        EngineHost.Run(0.5f);
        // Starting from item 1, five downs stop at 4, the last main item, and a further down plays
        // no move sound.
        for (int i = 0; i < 5; i++)
        {
            Press(KeyCode.DownArrow);
        }
        Assert.Equal(4, scene.SelectedItem());
        Press(KeyCode.DownArrow, 0f);
        EngineHost.Step();
        Assert.False(AnySePlaying());
        Assert.Equal(1f, scene.buttons[4].GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0.5f, scene.buttons[3].GetComponent<CanvasGroup>().alpha);

        // Hovering at (360, 540) selects item 2 without any click.
        Input.mousePosition = new Vector3(360f, 540f);
        EngineHost.Step();
        Assert.Equal(2, scene.SelectedItem());

        EngineHost.Reset();
        // The submenu holds items 5 to 8: down stays at 8, and four ups from 8 stop at 5.
        scene = Open(8);
        Press(KeyCode.DownArrow);
        Assert.Equal(8, scene.SelectedItem());
        for (int i = 0; i < 4; i++)
        {
            Press(KeyCode.UpArrow);
        }
        Assert.Equal(5, scene.SelectedItem());
    }

    [Fact]
    public void NewGameLoadsThenChangesToTheScriptPlayer()
    {
        TitleScene scene = Open();
        userDataUtil.setValue("FLAG", "set", "1");
        // The zero-wait press plus one Step shows the loading frame: flags cleared, BGM stopped,
        // the ja_jp script chosen, input frozen and loading priority raised.
        Press(KeyCode.Return, 0f);
        EngineHost.Step();
        Assert.False(userDataUtil.cotains("FLAG"));
        Assert.False(SoundManager.Instance.IsBGMPlaying(0));
        Assert.Equal("SCRIPT/AS_ja_jp/AS/main_sce.AS", userDataUtil.start_script_name);
        Assert.True(scene.loading.activeSelf);
        Assert.True(inputEvent.stopUpdate);
        Assert.Equal(UnityEngine.ThreadPriority.High, Application.backgroundLoadingPriority);
        // After 0.1 s the scriptPlayer scene is active, and input, the loading panel and the
        // priority are restored.
        EngineHost.Run(0.1f);
        Assert.Equal("scriptPlayer", SceneManager.GetActiveScene().name);
        Assert.True(LocalizedAssetMgr.Instance.IsOptionLoaded() && LocalizedAssetMgr.Instance.IsCommonLoaded());
        Assert.False(inputEvent.stopUpdate);
        Assert.False(scene.loading.activeSelf);
        Assert.Equal(UnityEngine.ThreadPriority.BelowNormal, Application.backgroundLoadingPriority);
    }

    [Fact]
    public void OptionItemsSetTheModeAndChangeToTheOptionScene()
    {
        // Items and modes pair by index; only item 1, the load dialog, stops the BGM.
        int[] items = { 1, 2, 6, 7, 8 };
        userDataUtil.OPTION_MODE[] modes = { userDataUtil.OPTION_MODE.LOADDIALOG, userDataUtil.OPTION_MODE.OPTIONDIALOG, userDataUtil.OPTION_MODE.FLOWMAP, userDataUtil.OPTION_MODE.KEYWORDDIALOG, userDataUtil.OPTION_MODE.ENDING };
        for (int i = 0; i < items.Length; i++)
        {
            EngineHost.Reset();
            userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.NONE;
            TitleScene scene = Open(items[i]);
            Press(KeyCode.Return, 0.1f);
            Assert.Equal("option", SceneManager.GetActiveScene().name);
            Assert.Equal(modes[i], userDataUtil.optionModeSelect);
            Assert.Equal(items[i] != 1, SoundManager.Instance.IsBGMPlaying(0));
        }
    }

    [Fact]
    public void AlbumLoadsItsAssetsThenChangesToTheAlbumScene()
    {
        Open(5);
        Press(KeyCode.Return, 0.1f);
        Assert.True(LocalizedAssetMgr.Instance.IsAlbumLoaded());
        Assert.Equal("album", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OtherSwapsMenusAndEscapeGoesBackThenQuits()
    {
        // Item 3 swaps to the submenu at item 5, and Escape swaps back to item 3; a second Escape
        // on the main menu requests quit.
        TitleScene scene = Open(3);
        Press(KeyCode.Return);
        Assert.True(scene.subMenu.activeSelf && !scene.mainMenu.activeSelf);
        Assert.Equal(5, scene.SelectedItem());
        Press(KeyCode.Escape);
        Assert.True(scene.mainMenu.activeSelf && !scene.subMenu.activeSelf);
        Assert.Equal(3, scene.SelectedItem());
        Assert.False(EngineHost.quitRequested);
        Press(KeyCode.Escape);
        Assert.True(EngineHost.quitRequested);
    }

    [Fact]
    public void LanguageCyclesTheButtonsAndTheNewGameScript()
    {
        TitleScene scene = Open(4);
        // Each Return on item 4 moves to the next language, wrapping from ja_jp back to en_us.
        foreach (string language in new[] { "en_us", "zh_cn", "zh_tw", "ja_jp", "en_us" })
        {
            Press(KeyCode.Return);
            Assert.Equal("btn_" + language + "_0", scene.buttons[0].GetComponent<Image>().sprite.name);
        }
        // Four ups move from item 4 to New Game, which picks the en_us script.
        for (int i = 0; i < 4; i++)
        {
            Press(KeyCode.UpArrow);
        }
        Press(KeyCode.Return);
        Assert.Equal("SCRIPT/AS_en_us/AS/main_sce.AS", userDataUtil.start_script_name);
    }

    [Fact]
    public void IdleDemoPlaysAfter45SecondsAndReturnsToTheMenu()
    {
        userDataUtil.OptionData option = new userDataUtil.OptionData();
        // At BGM level 4 the demo's direct audio volume is 0.5.
        option.BGMVolumeLV = 4;
        Save(userDataUtil.OPTION_SAVEDATA_KEY, option);
        TitleScene scene = Open();
        // The demo starts between 44 and 45.5 s idle: BGM stops, button 0 scales to 0 and DEMO1
        // shows.
        EngineHost.Run(44f);
        Assert.True(SoundManager.Instance.IsBGMPlaying(0));
        EngineHost.Run(1.5f);
        Assert.False(SoundManager.Instance.IsBGMPlaying(0));
        Assert.Equal(0f, scene.buttons[0].transform.localScale.x);
        Assert.True(scene.video.gameObject.activeSelf);
        Assert.Equal("DEMO1", scene.video.clip.name);
        Assert.Equal(0.5f, scene.video.GetDirectAudioVolume(0));
        EngineHost.Run(3f);
        Assert.False(scene.video.gameObject.activeSelf);
        Assert.True(SoundManager.Instance.IsBGMPlaying(0));
        EngineHost.Run(1.5f);
        Assert.Equal(0, scene.SelectedItem());
        // The idle timer restarts after the demo, so the next demo starts between 44 and 45.5 s
        // after the return.
        EngineHost.Run(44f);
        Assert.False(scene.video.gameObject.activeSelf);
        EngineHost.Run(1.5f);
        Assert.True(scene.video.gameObject.activeSelf);
        // Return during the demo closes it and resumes the BGM.
        Press(KeyCode.Return, 0.1f);
        Assert.False(scene.video.gameObject.activeSelf);
        Assert.True(SoundManager.Instance.IsBGMPlaying(0));
    }

    [Fact]
    public void BackspaceDeletesEverySaveKeyOnceInputIsFree()
    {
        PlayerPrefs.SetString(userDataUtil.ALL_SAVEDATA_KEY, "<AllData />");
        // Both the first slot (0) and the last slot (SAVEDATA_MAX) are seeded, so both ends of the
        // slot range are checked.
        PlayerPrefs.SetString(userDataUtil.SINGLE_SAVEDATA_KEY + 0, "x");
        PlayerPrefs.SetString(userDataUtil.SINGLE_SAVEDATA_KEY + userDataUtil.SAVEDATA_MAX, "x");
        PlayerPrefs.SetString(userDataUtil.OPTION_SAVEDATA_KEY, "<OptionData />");
        Open(3);
        Press(KeyCode.Return, 0.1f);
        // This Backspace arrives with no wait after the menu swap, and it deletes nothing, as the
        // surviving option key shows.
        Press(KeyCode.Backspace, 0f);
        EngineHost.Step();
        Assert.True(PlayerPrefs.HasKey(userDataUtil.OPTION_SAVEDATA_KEY));
        EngineHost.Run(1f);
        // After one more second, Backspace removes all-data, every seeded slot and the options.
        Press(KeyCode.Backspace, 0f);
        EngineHost.Step();
        Assert.False(PlayerPrefs.HasKey(userDataUtil.ALL_SAVEDATA_KEY));
        Assert.False(PlayerPrefs.HasKey(userDataUtil.SINGLE_SAVEDATA_KEY + 0));
        Assert.False(PlayerPrefs.HasKey(userDataUtil.SINGLE_SAVEDATA_KEY + userDataUtil.SAVEDATA_MAX));
        Assert.False(PlayerPrefs.HasKey(userDataUtil.OPTION_SAVEDATA_KEY));
    }
}
