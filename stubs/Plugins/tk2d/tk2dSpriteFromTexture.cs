// Stand-in for 2D Toolkit's tk2dSpriteFromTexture: shows a texture through the sprite on its object,
// sized to the texture.
using UnityEngine;

public class tk2dSpriteFromTexture : MonoBehaviour
{
    public Texture texture;

    void Awake()
    {
        ForceBuild();
    }

    /// <summary>Rebuilds the sprite (added if the object has none) from the current texture.</summary>
    public void ForceBuild()
    {
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (sprite == null)
        {
            sprite = gameObject.AddComponent<tk2dSprite>();
        }
        if (texture != null)
        {
            sprite.SetSize(new Vector2(texture.width, texture.height));
        }
    }
}
