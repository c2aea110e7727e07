/*
 * Creates the title scene's objects in code. The singleton behaviours come first, then the loading
 * indicator, backdrop, logo, both menus, the petal effect, the demo video and nine buttons, and
 * last the TitleController, whose public fields are assigned directly and whose private ones are
 * set by reflection. Program calls Build once, then reads the scene back through SelectedItem and
 * Describe after each input. Those two look only at object state: active flags, scale, alpha, and
 * the values the singletons and userDataUtil hold at that moment.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds the title scene's objects as the scene file holds them, singletons first, and wires the
/// TitleController's fields as the engine does, private serialized ones included.
/// </summary>
public class TitleScene
{
    /// <summary>
    /// Kept in the order of LocalizedAssetMgr.eLanguage, because Describe indexes it with the
    /// current language's enum value; each code also names a spriteBtnImage_ field of the
    /// controller.
    /// </summary>
    public static readonly string[] Languages = { "ja_jp", "en_us", "zh_cn", "zh_tw" };

    public TitleController title;
    public GameObject mainMenu;
    public GameObject subMenu;
    public List<GameObject> buttons = new List<GameObject>();
    public Image background;
    public Image logo;
    public VideoPlayer video;
    public GameObject loading;
    public EnvEffFlower flower;

    public static TitleScene Build()
    {
        TitleScene scene = new TitleScene();
        // These are made before the TitleController, so their Instance lookups find these objects.
        new GameObject("SoundManager").AddComponent<SoundManager>();
        new GameObject("inputEvent").AddComponent<inputEvent>();
        new GameObject("LocalizedAssetMgr").AddComponent<LocalizedAssetMgr>();
        new GameObject("NS_CpuBoost").AddComponent<NS_CpuBoost>();
        // The indicator starts hidden, and OnLoadingUI holds this same object, so its Activate and
        // Deactivate change what Describe reports as loading.
        scene.loading = NewImage("Loading", null).gameObject;
        scene.loading.SetActive(false);
        new GameObject("OnLoadingUI").AddComponent<OnLoadingUI>().indicator = scene.loading;

        scene.background = NewImage("TitleBG", null);
        scene.logo = NewImage("Logo", null);
        scene.mainMenu = new GameObject("MainMenu");
        scene.subMenu = new GameObject("SubMenu");
        scene.flower = new GameObject("EnvEffectFlower").AddComponent<EnvEffFlower>();
        scene.flower.gameObject.SetActive(false);
        scene.video = new GameObject("TitleNeutral").AddComponent<VideoPlayer>();
        scene.video.gameObject.AddComponent<RawImage>();
        scene.video.targetTexture = new RenderTexture();
        scene.video.gameObject.SetActive(false);
        for (int i = 0; i < 9; i++)
        {
            // The main menu's five buttons stand in one column, the extras menu's four in another.
            Image button = NewImage("Button" + i, (i < 5 ? scene.mainMenu : scene.subMenu).transform);
            // Main-menu buttons 0 to 4 sit at x -600 and extras buttons 5 to 8 at x -200, each 100
            // below the last from y 200; button 6, for example, lands at (-200, 100).
            button.transform.localPosition = (i < 5) ? new Vector3(-600f, 200f - i * 100f) : new Vector3(-200f, 200f - (i - 5) * 100f);
            button.gameObject.AddComponent<Button>();
            // SelectedItem reads this CanvasGroup's alpha to find the lit item.
            button.gameObject.AddComponent<CanvasGroup>();
            scene.buttons.Add(button.gameObject);
        }

        TitleController title = new GameObject("Title").AddComponent<TitleController>();
        title.titleBG = scene.background.gameObject;
        title.bgSpriteList = new List<Sprite> { new Sprite("title_bg_0", 1920f, 1080f), new Sprite("title_bg_1", 1920f, 1080f) };
        title.logoObj = scene.logo.gameObject;
        title.mainMenu = scene.mainMenu;
        title.subMenu = scene.subMenu;
        title.envEffectFlower = scene.flower.gameObject;
        title.buttonObjList = scene.buttons;
        // SetSerialized writes private fields by name; spriteAnimTitle gets an empty array, so the
        // animated title has no frames.
        SetSerialized(title, "imgAnimTitle", NewImage("AnimTitle", null));
        SetSerialized(title, "imgCompanyLogo", NewImage("CompanyLogo", null));
        SetSerialized(title, "spriteAnimTitle", new Sprite[0]);
        SetSerialized(title, "vpTitleNeutral", scene.video);
        foreach (string language in Languages)
        {
            // One sprite for each of the nine buttons, per language, such as btn_en_us_3; the
            // array goes into spriteBtnImage_en_us and the like.
            Sprite[] sprites = new Sprite[9];
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i] = new Sprite("btn_" + language + "_" + i, 300f, 80f);
            }
            SetSerialized(title, "spriteBtnImage_" + language, sprites);
        }
        scene.title = title;
        return scene;
    }

    private static Image NewImage(string name, Transform parent)
    {
        Image image = new GameObject(name).AddComponent<Image>();
        // A null parent leaves the image at the scene root.
        image.transform.SetParent(parent);
        return image;
    }

    private static void SetSerialized(TitleController title, string field, object value)
    {
        // GetField gives null when no private instance field has that name, so a misspelt name
        // throws NullReferenceException here while the scene is built.
        typeof(TitleController).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(title, value);
    }

    /// <summary>
    /// The menu item that is lit, or -1 while no menu is up.
    /// </summary>
    public int SelectedItem()
    {
        // Returns the first button in list order that is shown and whose alpha is exactly 1.
        for (int i = 0; i < buttons.Count; i++)
        {
            // activeSelf tests only the menu's own flag, and a zero or negative x scale counts as
            // hidden; a hidden menu's buttons are skipped even when fully opaque.
            bool shown = buttons[i].transform.parent.gameObject.activeSelf && buttons[i].transform.localScale.x > 0f;
            if (shown && buttons[i].GetComponent<CanvasGroup>().alpha == 1f)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// What a player notices: the music, the menu and its lit item, the language, the demo, the
    /// loading indicator and the scene.
    /// </summary>
    public string Describe()
    {
        string bgm = SoundManager.Instance.IsBGMPlaying(0) ? SoundManager.Instance.GetPlayingBGM() : "none";
        // If both menus are active, this reports main.
        string menu = mainMenu.activeSelf ? "main" : (subMenu.activeSelf ? "extras" : "none");
        string text = "BGM: " + bgm + " | menu: " + menu + " | selected: " + SelectedItem()
            + " | language: " + Languages[LocalizedAssetMgr.Instance.GetLanguageIndexNow()]
            + " | demo: " + (video.gameObject.activeSelf ? "playing" : "off")
            + " | loading: " + (loading.activeSelf ? "on" : "off")
            + " | scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // Once another scene is active, the values handed over for it are shown as well.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "title")
        {
            text += " (start_script_name: " + userDataUtil.start_script_name + ", optionModeSelect: " + userDataUtil.optionModeSelect + ")";
        }
        return text + (EngineHost.quitRequested ? " | quit" : "");
    }
}
