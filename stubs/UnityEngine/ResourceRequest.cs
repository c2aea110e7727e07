// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        private readonly Object loaded;

        public Object asset => isDone ? loaded : null;

        internal ResourceRequest(Object loaded) : base(null)
        {
            this.loaded = loaded;
        }
    }
}
