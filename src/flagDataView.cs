/*
 * Fills five UI Text labels with the five strings that userDataUtil.getAllFlag writes through its
 * ref parameters, and shows or hides a view object. The labels are refreshed each time the view is
 * toggled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;


public class flagDataView : MonoBehaviour
{
    public GameObject textobj;
    public GameObject textobj2;
    public GameObject textobj3;
    public GameObject textobj4;
    public GameObject textobj5;

    public GameObject view;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SwitchOnOff()
    {
        // The text is refreshed before toggling, so opening the view shows current values; hiding
        // it refreshes them too.
        showSaveFlag();
        view.SetActive(!view.activeSelf);
    }
    public bool isOn()
    {
        return view.activeSelf;
    }

    public void showSaveFlag()
    {

        string text = "";
        string text2 = "";
        string text3 = "";
        string text4 = "";
        string text5 = "";
        userDataUtil.getAllFlag(ref text, ref text2, ref text3, ref text4, ref text5);


        // Each textobj needs a Text component; otherwise GetComponent returns null and the
        // assignment throws.
        textobj.GetComponent<Text>().text = text;
        textobj2.GetComponent<Text>().text = text2;
        textobj3.GetComponent<Text>().text = text3;
        textobj4.GetComponent<Text>().text = text4;
        textobj5.GetComponent<Text>().text = text5;
    }
}
