// Stand-in for Unity's Material: colour, main texture and shader of a renderer.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
            color = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
        }

        public Color color { get; set; }
        public Texture mainTexture { get; set; }
        public Shader shader { get; set; }
    }
}
