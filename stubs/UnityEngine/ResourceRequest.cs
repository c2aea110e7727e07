// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest() : base(null)
        {
        }
    }
}
