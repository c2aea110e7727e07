// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine
{
    /// <summary>
    /// Only the size of the art is kept; there is no renderer.
    /// </summary>
    public class Sprite : Object
    {
        public Rect rect { get; }

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            rect = new Rect(0f, 0f, width, height);
        }
    }
}
