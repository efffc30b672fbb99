/*
 * Draws a filled ellipse fitting the rect whose outer band fades to transparent, with texture
 * coordinates that can be tiled and offset. A single center vertex is fanned to an inner ring at
 * (1 - gradient) of the radii in the graphic's color. Each segment adds a quad from that inner
 * ring out to the full radius in the same color with alpha 0. The setters mark vertices dirty, so
 * OnPopulateMesh rebuilds.
 */
using UnityEngine.Serialization;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Round", 18)]
    public class Round : MaskableGraphic
    {
        [FormerlySerializedAs("m_Tex"), SerializeField]
        Texture m_Texture;

        [SerializeField]
        private int segmentCount = 64;

        [SerializeField]
        private Vector2 tiling = Vector2.one;

        [SerializeField]
        private Vector2 offset = Vector2.zero;

        [SerializeField]
        private float gradient = 0.1f;

        /// <summary>
        /// Added to every UV after tiling and offset. With default tiling and offset the UVs
        /// therefore run from -0.5 to 0.5, and the center maps to (0, 0).
        /// </summary>
        private static Vector2 half = new Vector2(-0.5f, -0.5f);

        protected Round()
        {
            useLegacyMeshGeneration = false;
            // Off by default, so the graphic does not block UI raycasts.
            raycastTarget = false;
        }

        public override Texture mainTexture
        {
            get
            {
                if (m_Texture == null)
                {
                    if (material != null && material.mainTexture != null)
                    {
                        return material.mainTexture;
                    }
                    return s_WhiteTexture;
                }

                return m_Texture;
            }
        }

        public Texture texture
        {
            get
            {
                return m_Texture;
            }
            set
            {
                if (m_Texture == value)
                    return;

                m_Texture = value;
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }

        public int SegmentCount
        {
            set
            {
                if (segmentCount == value)
                    return;

                segmentCount = value;
                SetVerticesDirty();
            }

            get { return segmentCount; }
        }

        public Vector2 Tiling
        {
            set
            {
                // There is no equality check here, so every assignment marks the vertices dirty.
                tiling = value;
                SetVerticesDirty();
            }

            get { return tiling; }
        }

        public Vector2 Offset
        {
            set
            {
                offset = value;
                SetVerticesDirty();
            }

            get { return offset; }
        }

        public float Gradient
        {
            set
            {
                if (Mathf.Approximately(gradient, value))
                    return;

                gradient = value;
                SetVerticesDirty();
            }

            get { return gradient; }
        }

        public override void SetNativeSize()
        {
            Texture tex = mainTexture;
            if (tex != null)
            {
                int w = Mathf.RoundToInt(tex.width);
                int h = Mathf.RoundToInt(tex.height);
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = new Vector2(w, h);
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // Same RGB as the graphic with zero alpha, used on the outer ring so the band fades
            // out.
            Color gradientColor = new Color(this.color.r, this.color.g, this.color.b, 0);

            vh.Clear();
            Rect r = GetPixelAdjustedRect();
            float a = r.width * 0.5f;
            float b = r.height * 0.5f;

            // Vertex 0 is the shared center, so segment vertices start at index 1, hence the count
            // + 1 offsets below.
            vh.AddVert(Vector2.zero, this.color, ((new Vector2(.5f, .5f)) * tiling + offset) + half);

            int count = 0;
            // With segmentCount zero or less the loop never runs, and the mesh is just the center
            // vertex.
            float p = Mathf.PI / segmentCount * 2f;

            for (int i = 0; i < segmentCount; i++)
            {
                // m is the inner ring's radius fraction, e.g. gradient 0.1 gives 0.9, leaving the
                // outer 10% as the fading band.
                float m = 1.0f - gradient;
                // sin1 and sin2 come from Mathf.Cos and feed x; cos1 and cos2 come from Mathf.Sin
                // and feed y.
                float sin1 = Mathf.Cos(i * p);
                float cos1 = Mathf.Sin(i * p);
                float sin2 = Mathf.Cos((i + 1) * p);
                float cos2 = Mathf.Sin((i + 1) * p);

                float x0 = sin1 * a * m;
                float y0 = cos1 * b * m;
                float x1 = sin2 * a * m;
                float y1 = cos2 * b * m;
                float x2 = sin1 * a;
                float y2 = cos1 * b;
                float x3 = sin2 * a;
                float y3 = cos2 * b;

                var v0 = new Vector2(x0, y0);
                var v1 = new Vector2(x1, y1);
                var v2 = new Vector2(x2, y2);
                var v3 = new Vector2(x3, y3);

                // UVs map the unit-circle position from -1..1 to 0..1, then apply tiling, offset
                // and half. With default settings the outer point at angle 0 gets ((1+1)/2,
                // (0+1)/2) + half = (0.5, 0).
                vh.AddVert(v0, this.color, ((new Vector2((sin1 * m + 1) * .5f,(cos1 * m + 1) * .5f)) * tiling + offset) + half);
                vh.AddVert(v1, this.color, ((new Vector2((sin2 * m + 1) * .5f, (cos2 * m + 1) * .5f)) * tiling + offset) + half);
                vh.AddVert(v2, gradientColor, ((new Vector2((sin1 + 1) * .5f, (cos1 + 1) * .5f)) * tiling + offset) + half);
                vh.AddVert(v3, gradientColor, ((new Vector2((sin2 + 1) * .5f, (cos2 + 1) * .5f)) * tiling + offset) + half);

                // The first triangle fans the center to the inner edge. The next two cover the
                // quad between the inner points (count+1, count+2) and the outer points (count+3,
                // count+4).
                vh.AddTriangle(0, count + 1, count + 2);
                vh.AddTriangle(count + 1, count + 3, count + 4);
                vh.AddTriangle(count + 1, count + 4, count + 2);

                count += 4;
            }
        }
    }
}
