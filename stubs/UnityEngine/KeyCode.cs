// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine
{
    public enum KeyCode
    {
        Backspace = 8,
        Return = 13,
        Escape = 27,
        UpArrow = 273,
        DownArrow = 274,
    }
}
