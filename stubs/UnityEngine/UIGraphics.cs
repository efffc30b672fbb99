// Stand-in for UnityEngine.UI graphics (Unity uGUI package): Graphic, MaskableGraphic, Image, RawImage,
// Text and VertexHelper. They hold their state (colour, sprite, texture, text); drawing is inert.
// Graphic keeps uGUI's virtual/protected members that the project's own MaskableGraphic classes override.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        // A blank 4x4 texture in place of Texture2D.whiteTexture.
        protected static Texture2D s_WhiteTexture = new Texture2D(4, 4);

        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;

        protected Graphic()
        {
            useLegacyMeshGeneration = true;
        }

        protected bool useLegacyMeshGeneration { get; set; }

        public virtual Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color == value)
                    return;
                m_Color = value;
                SetVerticesDirty();
            }
        }

        [field: SerializeField]
        public virtual bool raycastTarget { get; set; } = true;

        public virtual Material material
        {
            get { return m_Material; }
            set
            {
                if (m_Material == value)
                    return;
                m_Material = value;
                SetMaterialDirty();
            }
        }

        public virtual Texture mainTexture => s_WhiteTexture;

        public RectTransform rectTransform => transform as RectTransform;

        public virtual void SetAllDirty()
        {
            SetVerticesDirty();
            SetMaterialDirty();
        }

        /// <summary>
        /// Empty here, so a colour, sprite or text change never schedules a mesh rebuild. In uGUI
        /// this registers the graphic with the canvas update registry for a vertex rebuild and
        /// fires the dirty-vertices callback.
        /// </summary>
        public virtual void SetVerticesDirty()
        {
        }

        /// <summary>
        /// Empty here. In uGUI this registers the graphic for a material rebuild.
        /// </summary>
        public virtual void SetMaterialDirty()
        {
        }

        public virtual void SetNativeSize()
        {
        }

        /// <summary>
        /// Returns the plain rect. uGUI snaps it to whole pixels when the canvas is pixel perfect.
        /// </summary>
        public Rect GetPixelAdjustedRect()
        {
            return rectTransform.rect;
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            // Only clears the helper. uGUI's version adds a quad covering the pixel-adjusted rect
            // in the graphic's colour.
            vh.Clear();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                if (m_Sprite == value)
                    return;
                m_Sprite = value;
                SetAllDirty();
            }
        }

        [field: SerializeField]
        public Type type { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public override Texture mainTexture
        {
            get
            {
                if (m_Sprite != null)
                    return m_Sprite.texture;
                if (material != null && material.mainTexture != null)
                    return material.mainTexture;
                return s_WhiteTexture;
            }
        }

        // Sizes the rect to the sprite's texture (placeholders carry no sprite rect of their own).
        public override void SetNativeSize()
        {
            if (m_Sprite == null || m_Sprite.texture == null)
                return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            // Takes the texture's pixel size as is. uGUI sizes from the sprite rect divided by
            // pixels per unit.
            rectTransform.sizeDelta = new Vector2(m_Sprite.texture.width, m_Sprite.texture.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set
            {
                if (m_Texture == value)
                    return;
                m_Texture = value;
                SetAllDirty();
            }
        }

        public override Texture mainTexture
        {
            get
            {
                if (m_Texture != null)
                    return m_Texture;
                if (material != null && material.mainTexture != null)
                    return material.mainTexture;
                return s_WhiteTexture;
            }
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value)
                    return;
                m_Text = value;
                SetVerticesDirty();
            }
        }
    }

    // Collects the vertices and triangles a graphic builds; nothing draws them.
    public class VertexHelper
    {
        private readonly List<Vector3> _positions = new List<Vector3>();
        private readonly List<Color32> _colors = new List<Color32>();
        private readonly List<Vector2> _uvs = new List<Vector2>();
        private readonly List<int> _indices = new List<int>();

        public int currentVertCount => _positions.Count;

        public int currentIndexCount => _indices.Count;

        public void Clear()
        {
            _positions.Clear();
            _colors.Clear();
            _uvs.Clear();
            _indices.Clear();
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            _positions.Add(position);
            _colors.Add(color);
            _uvs.Add(uv0);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            _indices.Add(idx0);
            _indices.Add(idx1);
            _indices.Add(idx2);
        }
    }
}
