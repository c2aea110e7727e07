/*
 * Drives a vertical choice dialog. showDailog splits a newline-separated message into button
 * labels, fills and shows that many pooled buttons, and hides the rest. While the dialog is
 * active, Update moves a highlighted index with the up and down keys, hands it to the ButtonGroup,
 * and records it as the choice on Enter; clicks record a choice through the group's callback. The
 * choice stays -1 until one is made. getSelect reads it, saveSelected writes it to user data, and
 * closeDailog later maps the stored index back to a label. The appearance setters can run before
 * the dialog is shown because each one builds the button caches on demand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 選択ﾀﾞｲｱﾛｸﾞ
/// </summary>
public class selectDialogControl : MonoBehaviour
{
	public List<GameObject> buttonObjList = new List<GameObject> { };
	public GameObject backgroundBase;
	public GameObject buttonGroupBase;

	List<Button> buttonList = new List<Button> { };
	List<Text> buttonTextList = new List<Text> { };
	
	/// <summary>
	/// Only SetBackgroundAlpha sets this. While it is false, SetBackgroundColor forces the colour's
	/// alpha to 0, so the background stays invisible.
	/// </summary>
	bool bgColorShow = false;
	int selected;	//== 選択した項目
	int selecting;	//== 現在選択中の項目
	int selectMax;

	bool initFlag = false;


	/// <summary>
	/// 起動時処理
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// 毎フレーム処理
	/// </summary>
	void Update()
	{
		// While paused, the group stops handling buttons and no keys are read, so both the
		// highlight and the choice stay frozen.
		if (scriptPlayer.pause == true)
		{
			// ボタンに対する更新を止める
			buttonGroupBase.GetComponent<ButtonGroup>().updateFlag = false;
			return;
		}
		buttonGroupBase.GetComponent<ButtonGroup>().updateFlag = true;

		//== 選択肢入力
		if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP))
		{
			// The highlight is clamped to 0..selectMax-1 and does not wrap around.
			if (selecting > 0)
			{
				selecting--;
			}
		}
		else if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN))
		{
			if (selecting < (selectMax - 1))
			{
				selecting++;
			}
		}
		if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
		{
			selected = selecting;
			SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		}
		// The group's return value replaces the local index, so whatever selection the group
		// reports is where the keys move from on the next frame.
		selecting = buttonGroupBase.GetComponent<ButtonGroup>().SetSelect(selecting);
	}

	/// <summary>
	/// オブジェクト定義
	/// </summary>
	void initObject()
	{
		if (initFlag == false)
		{
			// This runs once. buttonTextList[i] is the first Text under buttonList[i], so both
			// lists share indexes with buttonObjList.
			for (int i = 0; i < buttonObjList.Count; i++)
			{
				buttonList.Add(buttonObjList[i].GetComponent<Button>());
				buttonTextList.Add(buttonList[i].GetComponentInChildren<Text>());
			}

			initFlag = true;
		}
	}

	/// <summary>
	/// ボタンスプライト設定
	/// </summary>
	/// <param name="filename"></param>
	public void SetButtonSprite(string filename)
	{
		initObject();
		for (int i = 0; i < buttonList.Count; i++)
		{
			Image img = buttonList[i].GetComponent<Image>();
			img.sprite = assetLoader.getSprite(filename);
			img.type = Image.Type.Sliced;
		}
	}

	/// <summary>
	/// テキストサイズ
	/// </summary>
	/// <param name="size"></param>
	public void SetTextFontSize(string size)
	{
		int iSize = constValue.GetIntValue(size);
		initObject();
		for (int i = 0; i < buttonTextList.Count; i++)
		{
			// The result is truncated; for example, size 25 with a scale of 1.5 gives 37.5 and
			// becomes 37.
			buttonTextList[i].fontSize = (int)(iSize * CoordinateDef.FontScale);
		}
	}

	/// <summary>
	/// テキストカラー
	/// </summary>
	/// <param name="targetColor"></param>
	public void SetButtonTextColor(Color targetColor)
	{
		initObject();
		for (int i = 0; i < buttonTextList.Count; i++)
		{
			buttonTextList[i].color = targetColor;
		}
	}

	/// <summary>
	/// 背景表示色
	/// </summary>
	/// <param name="color"></param>
	public void SetBackgroundColor(Color color)
	{
		if (bgColorShow == false)
			color = new Color(color.r, color.g, color.b, 0);
		backgroundBase.GetComponent<Image>().color = color;
	}

	/// <summary>
	/// 背景透明度
	/// </summary>
	/// <param name="flag"></param>
	public void SetBackgroundAlpha(string flag)
	{
		// The integer is used directly as alpha, so 1 makes the background opaque and 0 makes it
		// clear. Only 1 turns bgColorShow on.
		int iFlag = constValue.GetIntValue(flag);
		Image img = backgroundBase.GetComponent<Image>();
		img.color = new Color(img.color.r, img.color.g, img.color.b, iFlag);

		bgColorShow = iFlag == 1;
	}

	/// <summary>
	/// 表示
	/// </summary>
	/// <param name="cmdSet"></param>
	public void showDailog(commandSet cmdSet)
	{
		selected = -1;
		selecting = 0;
		initObject();

		gameObject.SetActive(true);

		string[] buttonMessageList = cmdSet.message.Split('\n');
		// The piece after the last newline does not become a button: "Yes\nNo\n" splits into 3
		// parts, giving selectMax 2 and two visible buttons.
		selectMax = buttonMessageList.Length -1;

		// ボタングループを初期化
		buttonGroupBase.GetComponent<ButtonGroup>().buttonList.Clear();

		// ボタングループにボタンを入れる
		for (int i = 0; i < buttonList.Count; i++)
		{
			if (i < (buttonMessageList.Length - 1))
			{
				buttonGroupBase.GetComponent<ButtonGroup>().buttonList.Add(buttonList[i].gameObject);
				// ボタングループにコールバックをセット
				buttonGroupBase.GetComponent<ButtonGroup>().SetClickCallBack((sel) =>
				{
					selected = sel;
				});

				buttonList[i].gameObject.SetActive(true);
				buttonTextList[i].text = buttonMessageList[i];
			}
			else
			{
				buttonList[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 進ﾃﾞｰﾀに保存
	/// </summary>
	/// <param name="key"></param>
	public void saveSelected(string key)
	{
		// The choice is reset to -1 afterwards, so a later save without a new pick writes -1.
		userDataUtil.setValue(key, "set", selected.ToString());
		selected = -1;
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	/// <param name="key"></param>
	/// <param name="labelMessage"></param>
	/// <returns></returns>
	public string closeDailog(string key, string labelMessage)
	{
		gameObject.SetActive(false);

		// 保存先がない場合は終了
		if (key == "")
		{
			return "";
		}
		// The index stored by saveSelected picks the matching line of labelMessage, with tabs and
		// spaces removed; for example, " A 1\t" returns "A1".
		int selectNum = userDataUtil.getValue(key);
		string[] buttonMessageList = labelMessage.Split('\n');
		return buttonMessageList[selectNum].Replace("\t","").Replace(" ","");
	}

	/// <summary>
	/// 選択したもの
	/// </summary>
	/// <returns></returns>
	public int getSelect()
	{
		return selected;
	}
}
