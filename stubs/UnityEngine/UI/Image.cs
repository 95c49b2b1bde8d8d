// Stand-in for UnityEngine.UI.Image and RawImage (Unity UI): hold the sprite or texture shown.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        /// <summary>
        /// Sizes the element to the pixel size of its sprite.
        /// </summary>
        public void SetNativeSize()
        {
            if (sprite != null)
            {
                GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
}
