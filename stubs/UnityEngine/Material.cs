// Stand-in for Unity's Material: a name, a colour (white by default) and a main texture.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }
}
