// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine.UI
{
    /// <summary>
    /// Marks a button; the scripts read hover and clicks themselves.
    /// </summary>
    public class Button : MonoBehaviour
    {
    }
}
