// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        private Material materialValue;

        public Color color { get; set; } = Color.white;

        public Material material => materialValue ??= new Material();

        public RectTransform rectTransform => (RectTransform)transform;
    }
}
