// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Sliced,
        }

        public Sprite sprite { get; set; }
        public Type type { get; set; }

        /// <summary>
        /// Sizes the rect to the sprite's pixels.
        /// </summary>
        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }
}
