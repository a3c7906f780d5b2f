// Stands in for UnityEngine.UI's graphics (Graphic, Image, RawImage, Text): data holders, nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        static Material defaultMaterial;
        Material mat;
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
        public Material material { get => mat ?? (defaultMaterial ??= new Material()); set => mat = value; }
        /// <summary>
        /// Empty here for every graphic; in Unity, Image and RawImage resize the rect to their
        /// texture.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        static Texture2D white;
        public Texture mainTexture => sprite != null ? sprite.texture : white ??= new Texture2D();
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }
}
