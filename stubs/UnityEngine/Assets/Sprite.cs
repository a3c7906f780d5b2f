// Stands in for UnityEngine.Sprite: a blank placeholder unless made from a texture.
namespace UnityEngine
{
    public class Sprite : Object
    {
        Texture2D tex;
        public Texture2D texture => tex ??= new Texture2D();
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { tex = texture };
    }
}
