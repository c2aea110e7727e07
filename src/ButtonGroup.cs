using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buttons with one selection. While updateFlag is set, the button under the mouse becomes the
/// selection and a click on it calls the click callback with its index.
/// </summary>
public class ButtonGroup : MonoBehaviour
{
    public List<GameObject> buttonList = new List<GameObject>();
    public bool updateFlag = true;

    private Action<int> clickCallBack;
    private int hoverIndex = -1;

    void Update()
    {
        if (!updateFlag)
        {
            return;
        }
        for (int i = 0; i < buttonList.Count; i++)
        {
            if (inputEvent.Instance.isMouseInGameObject(buttonList[i]))
            {
                hoverIndex = i;
                if (Input.GetMouseButtonDown(0))
                {
                    clickCallBack?.Invoke(i);
                }
            }
        }
    }

    /// <summary>
    /// A dialog sets its callback on each open, which also forgets a hover from before.
    /// </summary>
    public void SetClickCallBack(Action<int> callBack)
    {
        clickCallBack = callBack;
        hoverIndex = -1;
    }

    /// <summary>
    /// A hovered button takes the place of index. The selection is lit, the others dimmed, and it
    /// is returned.
    /// </summary>
    public int SetSelect(int index)
    {
        if (hoverIndex >= 0)
        {
            index = hoverIndex;
            hoverIndex = -1;
        }
        for (int i = 0; i < buttonList.Count; i++)
        {
            buttonList[i].GetComponent<Image>().color = (i == index) ? Color.white : new Color(0.5f, 0.5f, 0.5f);
        }
        return index;
    }
}
