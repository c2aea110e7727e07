/*
 * Runs the title screen. On the first visit in a run it plays an intro that brightens and raises
 * the background and fades in the logo. After that, and directly on later visits, it slides the
 * logo aside, scales in the five-item main menu or the sub-menu, and polls keyboard and mouse each
 * frame through inputWork. A menu choice records the cursor in userDataUtil.selectedMenuItem so
 * Start can restore it, then hands off to a loader that reloads localized assets, waits for them,
 * and loads another scene. After 45 seconds without a cursor change the buttons shrink away and a
 * demo video plays, after which the button sequence restarts. The field cmd holds the one step
 * sequence that Update advances, so each method that assigns a new one replaces the previous one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ObdeNia;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class TitleController : MonoBehaviour
{
	/// <summary>
	/// Index passed to playSystemVoice each time the logo finishes sliding in.
	/// </summary>
	private const int TITLE_SYSTEM_VOICE_INDEX = 1;
	/// <summary>
	/// Button components kept parallel to buttonObjList by index and refilled by InitButton; used
	/// for mouse hover tests.
	/// </summary>
	private List<Button> buttonList = new List<Button>();
	public GameObject titleBG;
	public List<Sprite> bgSpriteList;
	public GameObject logoObj;
	public GameObject mainMenu;
	public GameObject subMenu;
	public GameObject envEffectFlower;
	/// <summary>
	/// Indices 0–4 of buttonObjList form the main menu and indices from 5 up form the sub-menu; the
	/// up/down clamping, SetSelect and ChangeMenu all rely on that split.
	/// </summary>
	private const int MAIN_MENUITEMS_NUM = 5;
	public List<GameObject> buttonObjList;
	/// <summary>
	/// Index into buttonObjList of the highlighted button; a negative value means none, which
	/// CoroutineShowBtn turns into 0.
	/// </summary>
	private int selectedItem;
	/// <summary>
	/// True while ChangeMenu animates, making inputWork ignore all input, Backspace included.
	/// </summary>
	private bool inputWait;
	/// <summary>
	/// Selection seen on the previous idle frame; a difference resets the demo-video timer.
	/// </summary>
	private int selectedOld;
	/// <summary>
	/// Set by ChangeMenu when the buttons finish scaling in and cleared by CoroutineShowBtn; the
	/// title sequence waits on it before handling input.
	/// </summary>
	private bool isBtnShown;
	/// <summary>
	/// Static, so it survives scene reloads: the intro plays only on the first title visit in a run
	/// of the application.
	/// </summary>
	private static bool isTitleAnimPlayed = false;
	private T_AnimCmd cmd = new T_AnimCmd();
	[SerializeField]
	private Image imgAnimTitle;
	[SerializeField]
	private Image imgCompanyLogo;
	[SerializeField]
	private Sprite[] spriteAnimTitle;
	[SerializeField]
	private VideoPlayer vpTitleNeutral;
	/// <summary>
	/// Demo clip loaded from Resources on the first idle timeout, reused afterward and unloaded in
	/// OnDestroy.
	/// </summary>
	private VideoClip rscVideoClip;
	/// <summary>
	/// Seconds accumulated without a selection change; reaching 45 starts the demo.
	/// </summary>
	private float timeToPlayVideo;
	/// <summary>
	/// Each array supplies one sprite per entry of buttonObjList, in the same order;
	/// ApplyLanguageBtn picks an array by the current language.
	/// </summary>
	[SerializeField]
	private Sprite[] spriteBtnImage_ja_jp;
	[SerializeField]
	private Sprite[] spriteBtnImage_en_us;
	[SerializeField]
	private Sprite[] spriteBtnImage_zh_cn;
	[SerializeField]
	private Sprite[] spriteBtnImage_zh_tw;

	private static bool isOneTimeSystemVoiceObtained = false;

	private void Start()
	{
		// Reset here because the scene loaders set stopUpdate to true before leaving, and the idle
		// step skips input while it is set.
		inputEvent.stopUpdate = false;
		// Restores the cursor saved by the button handlers, so returning from another scene
		// highlights the item last used.
		selectedItem = userDataUtil.selectedMenuItem;
		// InitButton scales every button to zero; they stay hidden until ChangeMenu scales them
		// in.
		InitButton();
		mainMenu.SetActive(false);
		subMenu.SetActive(false);
		ApplyLanguageBtn();
		string titleBMGName = userDataUtil.GetTitleBMGName();
		SoundManager.Instance.PlayBGM(0, titleBMGName);
		// The same ending flag also picks the second demo clip in StartTitleExecution.
		if (userDataUtil.checkEndingAlbumFlag("SSF_END_32"))
		{
			titleBG.GetComponent<Image>().sprite = bgSpriteList[1];
		}
		// Later visits skip the intro and go straight to showing the menu.
		if (isTitleAnimPlayed)
		{
			StartTitleExecution();
		}
		else
		{
			StartAnimTitle();
			isTitleAnimPlayed = true;
		}
	}

	private void Update()
	{
		// Advances whichever step sequence was last assigned to cmd; there is no other per-frame
		// logic, so input is handled only inside those sequences.
		cmd.Update();
	}

	/// <summary>
	/// Deletes the combined save key, each per-slot key (key name plus slot number) for slots 0
	/// through SAVEDATA_MAX inclusive, and the option key.
	/// </summary>
	private void ClearAllSave()
	{
		PlayerPrefs.DeleteKey(userDataUtil.ALL_SAVEDATA_KEY);
		for (int i = 0; i <= userDataUtil.SAVEDATA_MAX; i++)
		{
			PlayerPrefs.DeleteKey(userDataUtil.SINGLE_SAVEDATA_KEY + i);
		}
		PlayerPrefs.DeleteKey(userDataUtil.OPTION_SAVEDATA_KEY);
	}

	/// <summary>
	/// Called once per frame from the idle step of StartTitleExecution. Hover moves the selection
	/// first, then up/down moves it within the visible menu, then Enter activates and Esc backs
	/// out. Because all of these run in the same frame, a key press acts on the item just hovered.
	/// </summary>
	private void inputWork()
	{
		// Backspace clears all save data, but not while input is blocked.
		if (Input.GetKeyDown(KeyCode.Backspace) && !inputWait)
		{
			ClearAllSave();
		}
		if (inputWait)
		{
			return;
		}
		// Only buttons of the visible menu respond to hover; the last entry in the list responds
		// whichever menu is shown.
		for (int i = 0; i < buttonList.Count; i++)
		{
			bool isHoverable = false;
			if (i < MAIN_MENUITEMS_NUM && mainMenu.activeSelf)
			{
				isHoverable = true;
			}
			else if (i >= MAIN_MENUITEMS_NUM && subMenu.activeSelf)
			{
				isHoverable = true;
			}
			else if (i == buttonList.Count - 1)
			{
				isHoverable = true;
			}
			if (isHoverable && inputEvent.Instance.isMouseInGameObject(buttonList[i].gameObject))
			{
				SetSelect(i);
			}
		}
		// Up stops at 0 in the main menu and at MAIN_MENUITEMS_NUM in the sub-menu; e.g. at item 5
		// in the sub-menu it stays 5, and SetSelect then plays no sound.
		if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP))
		{
			int nextItem = selectedItem;
			if (mainMenu.activeSelf)
			{
				if (nextItem > 0)
				{
					nextItem--;
				}
			}
			else if (nextItem > MAIN_MENUITEMS_NUM)
			{
				nextItem--;
			}
			SetSelect(nextItem);
		}
		else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN))
		{
			// Down stops at MAIN_MENUITEMS_NUM - 1 (4) in the main menu and at the last list index
			// in the sub-menu.
			int nextItem = selectedItem;
			if (mainMenu.activeSelf)
			{
				nextItem++;
				if (nextItem >= MAIN_MENUITEMS_NUM)
				{
					nextItem = MAIN_MENUITEMS_NUM - 1;
				}
			}
			else if (nextItem < buttonList.Count - 1)
			{
				nextItem++;
			}
			SetSelect(nextItem);
		}
		if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
		{
			// doButton ignores indices that have no case, such as -1.
			doButton(selectedItem);
		}
		else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC))
		{
			// Esc quits from the main menu and returns to it from the sub-menu (see buttonEnd).
			buttonEnd();
		}
	}

	/// <summary>
	/// Hides each button by zero scale and caches its Button component, index for index.
	/// </summary>
	private void InitButton()
	{
		buttonList.Clear();
		for (int i = 0; i < buttonObjList.Count; i++)
		{
			buttonObjList[i].transform.localScale = new Vector2(0f, 0f);
			buttonList.Add(buttonObjList[i].GetComponent<Button>());
		}
	}

	/// <summary>
	/// Plays the cursor sound only on a real change, dims every button to half opacity, then fully
	/// shows the chosen one. An index below MAIN_MENUITEMS_NUM shows the main menu, one from there
	/// up to the second-last index shows the sub-menu, and the last index leaves both panels as
	/// they are; a negative index only dims everything.
	/// </summary>
	private void SetSelect(int index)
	{
		if (index != selectedItem)
		{
			SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
		}
		selectedItem = index;
		for (int i = 0; i < buttonObjList.Count; i++)
		{
			buttonObjList[i].GetComponent<CanvasGroup>().alpha = 0.5f;
		}
		if (index >= 0)
		{
			buttonObjList[index].GetComponent<CanvasGroup>().alpha = 1f;
			if (index < MAIN_MENUITEMS_NUM)
			{
				mainMenu.SetActive(true);
				subMenu.SetActive(false);
			}
			else if (index < buttonObjList.Count - 1)
			{
				mainMenu.SetActive(false);
				subMenu.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Maps a selection index to its handler when Enter is pressed.
	/// </summary>
	private void doButton(int index)
	{
		switch (index)
		{
			case 0:
				buttonStart();
				break;
			case 1:
				buttonContinue();
				break;
			case 2:
				buttonOption();
				break;
			case 3:
				buttonOther();
				break;
			case 4:
				buttonLanguage();
				break;
			case 5:
				buttonAlbum();
				break;
			case 6:
				buttonFlow();
				break;
			case 7:
				buttonYogo();
				break;
			case 8:
				buttonEnding();
				break;
		}
	}

	/// <summary>
	/// Starts a new game: LoadSaveDataIndex -1 and cleared single data mean no save is loaded, and
	/// the script path is "SCRIPT/" plus the localized folder plus "main_sce.AS".
	/// </summary>
	public void buttonStart()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		userDataUtil.selectedMenuItem = 0;
		userDataUtil.LoadSaveDataIndex = -1;
		userDataUtil.clearSingleData();
		SoundManager.Instance.StopBGM(0);
		string localizedPath = scriptPathConverter.GetLocalizedPath();
		userDataUtil.start_script_name = "SCRIPT/" + localizedPath + "main_sce.AS";
		userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.NONE;
		StartLoadAssetThenToScriptPlayer();
	}

	/// <summary>
	/// Stops all sound before opening the option scene in load-dialog mode; buttonOption leaves the
	/// music playing.
	/// </summary>
	public void buttonContinue()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		userDataUtil.selectedMenuItem = 1;
		SoundManager.Instance.StopAllSound();
		userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.LOADDIALOG;
		StartLoadAssetThenToOption();
	}

	public void buttonOption()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		userDataUtil.selectedMenuItem = 2;
		userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.OPTIONDIALOG;
		StartLoadAssetThenToOption();
	}

	public void buttonOther()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		userDataUtil.selectedMenuItem = 3;
		// Type 1 shrinks the main menu and grows the sub-menu, then the callback puts the cursor
		// on the first sub-menu item.
		StartCoroutine(ChangeMenu(1, delegate
		{
			selectedItem = MAIN_MENUITEMS_NUM;
			SetSelect(selectedItem);
		}));
	}

	public void buttonLanguage()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		userDataUtil.selectedMenuItem = 4;
		// Switches language at once and re-skins the buttons without leaving the scene.
		LocalizedAssetMgr.Instance.SwitchToNextLanguage();
		ApplyLanguageBtn();
	}

	public void buttonAlbum()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		userDataUtil.selectedMenuItem = 5;
		StartLoadAssetThenToAlbum();
	}

	public void buttonFlow()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		userDataUtil.selectedMenuItem = 6;
		userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.FLOWMAP;
		StartLoadAssetThenToOption();
	}

	public void buttonYogo()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		userDataUtil.selectedMenuItem = 7;
		userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.KEYWORDDIALOG;
		StartLoadAssetThenToOption();
	}

	public void buttonEnding()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		userDataUtil.LoadSaveDataIndex = -1;
		userDataUtil.selectedMenuItem = 8;
		userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.ENDING;
		StartLoadAssetThenToOption();
	}

	public void buttonEnd()
	{
		// Stored as 0 so a later return to the title lands on the first item.
		userDataUtil.selectedMenuItem = 0;
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
		if (mainMenu.activeSelf)
		{
			Application.Quit();
		}
		else
		{
			// Type 2 returns to the main menu with the cursor on index 3, the item that opens the
			// sub-menu.
			StartCoroutine(ChangeMenu(2, delegate
			{
				selectedItem = 3;
				SetSelect(selectedItem);
			}));
		}
	}

	/// <summary>
	/// Waits for the 1-second move of the logo to x=360 by polling a flag set in the tween's
	/// completion, then starts the flower effect, plays the title voice and calls back;
	/// CoroutineShowBtn uses the callback to scale in the menu.
	/// </summary>
	private IEnumerator MoveLogo(System.Action callback = null)
	{
		bool wait = true;
		logoObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		logoObj.transform.DOLocalMoveX(360f, 1f).OnComplete(delegate
		{
			wait = false;
		});
		while (wait)
		{
			yield return null;
		}
		envEffectFlower.SetActive(true);
		envEffectFlower.GetComponent<EnvEffFlower>().Setup(20);
		SystemSoundPlayer.playSystemVoice(GetOneTimeSystemVoiceIndex());
		callback?.Invoke();
	}

	/// <summary>
	/// Animates a switch between menus and blocks input meanwhile. Type 1 shrinks the main menu to
	/// 0.3, then grows the sub-menu to full size; type 2 does the reverse. Types 0 and 3 skip the
	/// shrink and only grow the main menu (0) or sub-menu (3), by setting step to 1 and remapping
	/// type to 2 or 1. step goes from 0 to 1 when the shrink ends and from 1 to 2 when the grow
	/// ends; only the first tween of each group drives it, since every tween in a group shares one
	/// duration.
	/// </summary>
	private IEnumerator ChangeMenu(int type, System.Action callback = null)
	{
		int step = 0;
		float shrunkScale = 0.3f;
		float eachTime = 0.25f;
		float inTime = 0.25f;
		inputWait = true;
		if (type == 0)
		{
			step = 1;
			type = 2;
		}
		else if (type == 1)
		{
			buttonObjList[0].transform.DOScale(shrunkScale, eachTime).OnComplete(delegate
			{
				step = 1;
			});
			buttonObjList[1].transform.DOScale(shrunkScale, eachTime);
			buttonObjList[2].transform.DOScale(shrunkScale, eachTime);
			buttonObjList[3].transform.DOScale(shrunkScale, eachTime);
			buttonObjList[4].transform.DOScale(shrunkScale, eachTime);
		}
		else if (type == 2)
		{
			buttonObjList[5].transform.DOScale(shrunkScale, eachTime).OnComplete(delegate
			{
				step = 1;
			});
			buttonObjList[6].transform.DOScale(shrunkScale, eachTime);
			buttonObjList[7].transform.DOScale(shrunkScale, eachTime);
			buttonObjList[8].transform.DOScale(shrunkScale, eachTime);
		}
		else if (type == 3)
		{
			step = 1;
			type = 1;
		}
		while (step == 0)
		{
			yield return null;
		}
		// Panels switch only after the shrink, so the old menu stays visible while it shrinks.
		if (type == 1)
		{
			mainMenu.SetActive(false);
			subMenu.SetActive(true);
			buttonObjList[5].transform.DOScale(1f, inTime).OnComplete(delegate
			{
				step = 2;
			});
			buttonObjList[6].transform.DOScale(1f, inTime);
			buttonObjList[7].transform.DOScale(1f, inTime);
			buttonObjList[8].transform.DOScale(1f, inTime);
		}
		else if (type == 2)
		{
			mainMenu.SetActive(true);
			subMenu.SetActive(false);
			buttonObjList[0].transform.DOScale(1f, inTime).OnComplete(delegate
			{
				step = 2;
			});
			buttonObjList[1].transform.DOScale(1f, inTime);
			buttonObjList[2].transform.DOScale(1f, inTime);
			buttonObjList[3].transform.DOScale(1f, inTime);
			buttonObjList[4].transform.DOScale(1f, inTime);
		}
		while (step == 1)
		{
			yield return null;
		}
		// Releases input, then either the callback sets the selection or the current one is
		// reapplied; setting isBtnShown last lets the title sequence proceed.
		inputWait = false;
		if (callback != null)
		{
			callback();
		}
		else
		{
			SetSelect(selectedItem);
		}
		isBtnShown = true;
	}

	/// <summary>
	/// Languages other than en_us, zh_cn and zh_tw fall back to the ja_jp sprites. Sprite i goes to
	/// button i, so the chosen array needs at least as many entries as buttonObjList. SetNativeSize
	/// resizes each button to its new sprite.
	/// </summary>
	private void ApplyLanguageBtn()
	{
		int languageIndexNow = LocalizedAssetMgr.Instance.GetLanguageIndexNow();
		Sprite[] btnSprites = spriteBtnImage_ja_jp;
		switch ((LocalizedAssetMgr.eLanguage)languageIndexNow)
		{
			case LocalizedAssetMgr.eLanguage.en_us:
				btnSprites = spriteBtnImage_en_us;
				break;
			case LocalizedAssetMgr.eLanguage.zh_cn:
				btnSprites = spriteBtnImage_zh_cn;
				break;
			case LocalizedAssetMgr.eLanguage.zh_tw:
				btnSprites = spriteBtnImage_zh_tw;
				break;
		}
		for (int i = 0; i < buttonObjList.Count; i++)
		{
			Image btnImage = buttonObjList[i].GetComponent<Image>();
			btnImage.sprite = btnSprites[i];
			btnImage.SetNativeSize();
		}
		MessageDialog.ReloadLocalizedMsg();
	}

	/// <summary>
	/// OnStart hides the company logo, turns the background black, moves it 1080 units down and
	/// makes the title logo transparent. Step one runs a linear ease of length 10, advanced by 1
	/// per update, that brightens and raises the background. Step two reuses the ease with length 1
	/// to fade the logo in.
	/// </summary>
	private void StartAnimTitle()
	{
		T_Ease ease = new T_Ease();
		Image imgBg = titleBG.GetComponent<Image>();
		RectTransform rect = imgBg.GetComponent<RectTransform>();
		Vector2 pos = rect.anchoredPosition;
		Color col = imgBg.color;
		float movedY = -1080f;
		//ロゴアニメ
		Image imglogo = logoObj.GetComponent<Image>();
		cmd = new T_AnimCmd();
		cmd.OnStart(() =>
		{
			imgCompanyLogo.gameObject.SetActive(false);
			ease.StartEase(T_Ease.eType.Linear, 10f);
			col = Color.black;
			imgBg.color = col;
			pos.y = movedY;
			rect.anchoredPosition = pos;
			logoObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			imglogo.color = new Color(1f, 1f, 1f, 0f);

		}).Append(() =>
		{
			// Enter or a left click skips to the finished intro.
			if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER) || Input.GetMouseButtonDown(0))
			{
				EndUpTitleAnim();
				return true;
			}

			ease.Update(1f);
			float valueNow = ease.GetValueNow();
			// Brightness is scaled 20 times, so it reaches white early: an eased value of 0.025
			// gives gray 0.5 and 0.05 gives 1. The offset runs from -1080 at 0 through -540 at 0.5
			// to 0 at 1.
			float c = valueNow * 20f;
			col = new Color(c, c, c);
			imgBg.color = col;
			pos.y = (1f - valueNow) * movedY;
			rect.anchoredPosition = pos;

			bool isEnd = ease.IsEaseEnd();
			if (isEnd)
			{
				ease.StartEase(T_Ease.eType.Linear, 1f);
			}

			return isEnd;

		}).Append(() =>
		{
			// Only Enter skips the logo fade.
			if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
			{
				EndUpTitleAnim();
				return true;
			}

			ease.Update(1f);
			float valueNow = ease.GetValueNow();
			imglogo.color = new Color(1f, 1f, 1f, valueNow);

			return ease.IsEaseEnd();

		}).OnEnd(() =>
		{

			EndUpTitleAnim();

		}).Start();
	}

	/// <summary>
	/// Puts the background, logo and company logo in the state a full intro ends in, then starts
	/// the menu sequence.
	/// </summary>
	private void EndUpTitleAnim()
	{
		Image image = titleBG.GetComponent<Image>();
		image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		image.color = new Color(1, 1, 1, 1);
		logoObj.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		imgCompanyLogo.gameObject.SetActive(true);
		StartTitleExecution();
	}

	/// <summary>
	/// Shows the buttons and waits for them, then runs input each frame while timing idleness.
	/// After 45 idle seconds it shrinks the buttons, stops the music and plays the demo. When the
	/// demo ends or Enter is pressed it calls itself again, which replays the logo slide and scales
	/// the menu back in.
	/// </summary>
	private void StartTitleExecution()
	{
		T_Ease ease = new T_Ease();
		bool isReadyToPlay = false;
		RawImage imgVideoTarget = vpTitleNeutral.transform.GetComponent<RawImage>();
		cmd = new T_AnimCmd();
		cmd.OnStart(() =>
		{
			timeToPlayVideo = 0f;
			CoroutineShowBtn();
		}).Append(() =>
		{
			return isBtnShown;

		}).Append(() =>
		{

			if (!inputEvent.stopUpdate)
			{
				inputWork();
				bool isSelectChanged = selectedOld != selectedItem;
				// A selection change sets the timer back to zero by adding its negative; otherwise
				// frame time adds up, e.g. 30 idle seconds followed by one cursor move gives 0.
				timeToPlayVideo += (isSelectChanged ? -timeToPlayVideo : Time.deltaTime);
				selectedOld = selectedItem;
			}
			bool isAbleToPlayVideo = timeToPlayVideo >= 45f;
			if (isAbleToPlayVideo)
			{
				SoundManager.Instance.StopBGM(0);
				buttonObjList[0].transform.DOScale(0f, 0.25f).OnComplete(delegate
				{
					isReadyToPlay = true;
				});
				for (int i = 1; i < buttonObjList.Count; i++)
				{
					buttonObjList[i].transform.DOScale(0f, 0.25f);
				}
				// The clip is loaded only once, with fast load switched on around the load; the
				// ending flag picks one of two clips.
				if (rscVideoClip == null)
				{
					NS_CpuBoost.Instance.ActivateFastLoad();
					string path = userDataUtil.checkEndingAlbumFlag("SSF_END_32") ? "DEMO2" : "DEMO1";
					rscVideoClip = Resources.Load<VideoClip>("VideoClip/" + path);
					NS_CpuBoost.Instance.RestoreToNormal();
				}
			}
			return isAbleToPlayVideo;

		}).Append(() =>
		{

			// Waits until the first button's shrink completes and a clip is loaded.
			if (isReadyToPlay && rscVideoClip != null)
			{
				ease.StartEase(T_Ease.eType.Linear, 3f);
				imgVideoTarget.color = new Color(1f, 1f, 1f, 0f);
				// Maps the BGM volume level to video audio: level 4 gives 0.5, level 9 gives 1.0.
				float factor = (userDataUtil.optionSaveData.BGMVolumeLV + 1) / 10f;
				vpTitleNeutral.clip = rscVideoClip;
				vpTitleNeutral.SetDirectAudioVolume(0, factor);
				// The handler removes itself at the clip's end, so repeated idles do not pile
				// handlers up.
				VideoPlayer.EventHandler onDemoEnd = null;
				onDemoEnd = delegate
				{
					vpTitleNeutral.loopPointReached -= onDemoEnd;
					vpTitleNeutral.targetTexture.Release();
					vpTitleNeutral.gameObject.SetActive(false);
				};
				vpTitleNeutral.loopPointReached += onDemoEnd;
				vpTitleNeutral.isLooping = false;
				vpTitleNeutral.gameObject.SetActive(true);
			}
			return isReadyToPlay;

		}).Append(() =>
		{

			// Fades the video image in over an ease of length 3; the step ends when the player
			// object is deactivated, either by Enter or by the clip-end handler.
			ease.Update(1f);
			float valueNow = ease.GetValueNow();
			imgVideoTarget.color = new Color(1f, 1f, 1f, valueNow);
			if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
			{
				vpTitleNeutral.gameObject.SetActive(false);
			}

			return !vpTitleNeutral.gameObject.activeSelf;

		}).OnEnd(() =>
		{
			// Clearing the clip and restarting the sequence also brings back the title music
			// stopped before the demo.
			vpTitleNeutral.clip = null;
			StartTitleExecution();
			string titleBMGName = userDataUtil.GetTitleBMGName();
			SoundManager.Instance.PlayBGM(0, titleBMGName);
		}).Start();
	}

	/// <summary>
	/// Picks how the menu comes in once the logo has moved: a negative selection becomes 0 and
	/// shows the main menu, a main-menu index shows the main menu, and a sub-menu index shows the
	/// sub-menu directly. isBtnShown is cleared first so the waiting step passes only after this
	/// new ChangeMenu.
	/// </summary>
	private void CoroutineShowBtn()
	{
		isBtnShown = false;
		System.Action callback;

		if (selectedItem < 0)
		{
			callback = delegate
			{
				selectedItem = 0;
				StartCoroutine(ChangeMenu(0));
			};
		}
		else if (selectedItem < MAIN_MENUITEMS_NUM)
		{
			callback = delegate
			{
				StartCoroutine(ChangeMenu(0));
			};
		}
		else
		{
			callback = delegate
			{
				StartCoroutine(ChangeMenu(3));
			};
		}
		StartCoroutine(MoveLogo(delegate
		{
			callback();
		}));
	}

	/// <summary>
	/// Reloads option and common assets, blocks input, shows the loading UI and switches on fast
	/// load; once both asset sets report loaded, it loads the scriptPlayer scene asynchronously
	/// with a one-shot sceneLoaded handler.
	/// </summary>
	private void StartLoadAssetThenToScriptPlayer()
	{
		LocalizedAssetMgr mgr = LocalizedAssetMgr.Instance;
		cmd = new T_AnimCmd();
		cmd.OnStart(() =>
		{
			mgr.ReloadOptionAsset();
			mgr.ReloadCommonAsset();
			inputEvent.stopUpdate = true;
			OnLoadingUI.Instance.Activate();
			NS_CpuBoost.Instance.ActivateFastLoad();
		}).Append(() =>
		{
			return mgr.IsOptionLoaded() && mgr.IsCommonLoaded();

		}).OnEnd(() =>
		{
			SceneManager.sceneLoaded += OnSceneScriptPlayerLoaded;
			SceneManager.LoadSceneAsync("scriptPlayer");
			Debug.Log("Spec_Per scriptPlayerへ遷移開始：" + $"{DateTime.Now:yyyy/MM/dd H:mm:ss}");

		}).Start();
	}

	/// <summary>
	/// Undoes the loader's state once the scene arrives and unsubscribes, so the handler runs for
	/// this load only.
	/// </summary>
	private void OnSceneScriptPlayerLoaded(Scene scene, LoadSceneMode mode)
	{
		inputEvent.stopUpdate = false;
		OnLoadingUI.Instance.Deactivate();
		NS_CpuBoost.Instance.RestoreToNormal();
		SceneManager.sceneLoaded -= OnSceneScriptPlayerLoaded;

		Debug.Log("Spec_Per scriptPlayerへ遷移終了：" + $"{DateTime.Now:yyyy/MM/dd H:mm:ss}");
	}

	/// <summary>
	/// Same pattern as the script-player loader but without fast load; callers set optionModeSelect
	/// before calling.
	/// </summary>
	private void StartLoadAssetThenToOption()
	{
		LocalizedAssetMgr mgr = LocalizedAssetMgr.Instance;
		cmd = new T_AnimCmd();
		cmd.OnStart(() =>
		{
			mgr.ReloadOptionAsset();
			mgr.ReloadCommonAsset();
			inputEvent.stopUpdate = true;
			OnLoadingUI.Instance.Activate();

		}).Append(() =>
		{
			return mgr.IsOptionLoaded() && mgr.IsCommonLoaded();

		}).OnEnd(() =>
		{
			SceneManager.sceneLoaded += OnSceneOptionLoaded;
			SceneManager.LoadSceneAsync("option");

		}).Start();
	}

	private void OnSceneOptionLoaded(Scene scene, LoadSceneMode mode)
	{
		inputEvent.stopUpdate = false;
		OnLoadingUI.Instance.Deactivate();
		SceneManager.sceneLoaded -= OnSceneOptionLoaded;
	}

	/// <summary>
	/// Same pattern, reloading album assets instead of option assets.
	/// </summary>
	private void StartLoadAssetThenToAlbum()
	{
		LocalizedAssetMgr mgr = LocalizedAssetMgr.Instance;
		cmd = new T_AnimCmd();
		cmd.OnStart(() =>
		{
			mgr.ReloadAlbumAsset();
			mgr.ReloadCommonAsset();
			inputEvent.stopUpdate = true;
			OnLoadingUI.Instance.Activate();

		}).Append(() =>
		{
			return mgr.IsAlbumLoaded() && mgr.IsCommonLoaded();

		}).OnEnd(() =>
		{
			SceneManager.sceneLoaded += OnSceneAlbumLoaded;
			SceneManager.LoadSceneAsync("album");

		}).Start();
	}

	private void OnSceneAlbumLoaded(Scene scene, LoadSceneMode mode)
	{
		inputEvent.stopUpdate = false;
		OnLoadingUI.Instance.Deactivate();
		SceneManager.sceneLoaded -= OnSceneAlbumLoaded;
	}

	/// <summary>
	/// Always returns TITLE_SYSTEM_VOICE_INDEX; the static flag only records that the first call happened.
	/// </summary>
	private int GetOneTimeSystemVoiceIndex()
	{
		if (isOneTimeSystemVoiceObtained)
		{
			return TITLE_SYSTEM_VOICE_INDEX;
		}
		isOneTimeSystemVoiceObtained = true;
		return TITLE_SYSTEM_VOICE_INDEX;
	}

	/// <summary>
	/// Releases the clip loaded through Resources.Load when this object is destroyed, such as when
	/// a scene load replaces the title.
	/// </summary>
	private void OnDestroy()
	{
		if (rscVideoClip != null)
		{
			Resources.UnloadAsset(rscVideoClip);
			rscVideoClip = null;
		}
	}
}
