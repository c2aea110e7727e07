// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine
{
    /// <summary>
    /// There is no GPU here, so the texture holds no memory and Release has nothing to free.
    /// </summary>
    public class RenderTexture : Object
    {
        public void Release()
        {
        }
    }
}
