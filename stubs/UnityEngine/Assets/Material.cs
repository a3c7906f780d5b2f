// Stands in for UnityEngine.Material: nothing is drawn, so textures set on it are not kept.
namespace UnityEngine
{
    public class Material : Object
    {
        public void SetTexture(string name, Texture value) { }
    }
}
