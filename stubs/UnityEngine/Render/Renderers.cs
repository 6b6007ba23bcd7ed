// Stand-in for UnityEngine's renderers, sprites and materials: plain data holders, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Vector2 size = Vector2.one;
    }

    public class TrailRenderer : Renderer
    {
        public bool emitting = true;

        public void Clear() { }
    }

    // A sprite is its rectangle in pixels, its pivot in pixels and its pixels per unit; a blank placeholder is 1x1.
    public class Sprite : Object
    {
        [SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] float m_PixelsPerUnit = 100f;

        internal Sprite() { }

        public Rect rect => m_Rect;
        public Vector2 pivot => m_Pivot;

        public Bounds bounds
        {
            get
            {
                Vector2 size = m_Rect.size / m_PixelsPerUnit;
                return new Bounds((Vector3)(size * 0.5f - m_Pivot / m_PixelsPerUnit), (Vector3)size);
            }
        }
    }

    public class Material : Object
    {
        internal Material() { }
    }
}
