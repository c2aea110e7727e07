using UnityEngine;

/// <summary>
/// Raises the engine's background loading priority while assets load.
/// </summary>
public class NS_CpuBoost : SingletonMonoBehaviour<NS_CpuBoost>
{
    private ThreadPriority normalPriority;

    protected override void Awake()
    {
        base.Awake();
        normalPriority = Application.backgroundLoadingPriority;
    }

    public void ActivateFastLoad()
    {
        Application.backgroundLoadingPriority = ThreadPriority.High;
    }

    public void RestoreToNormal()
    {
        Application.backgroundLoadingPriority = normalPriority;
    }
}
