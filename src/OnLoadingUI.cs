using UnityEngine;

/// <summary>
/// Shows and hides the loading indicator that the scene holds.
/// </summary>
public class OnLoadingUI : SingletonMonoBehaviour<OnLoadingUI>
{
    public GameObject indicator;

    public void Activate()
    {
        indicator.SetActive(true);
    }

    public void Deactivate()
    {
        indicator.SetActive(false);
    }
}
