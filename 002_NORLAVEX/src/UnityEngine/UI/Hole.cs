/*
 * Fills the parts of the rect that lie outside its inscribed ellipse, leaving an elliptical hole
 * in the middle. Each quadrant is a triangle fan from one rect corner to segmentCount steps along
 * a quarter of the ellipse. Together the four loops sweep angles 0 to 2π. Every triangle reuses
 * the same three fixed UVs. The setters mark vertices dirty, so OnPopulateMesh rebuilds the mesh.
 */
using UnityEngine.Serialization;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Hole", 17)]
    public class Hole : MaskableGraphic
    {
        [FormerlySerializedAs("m_Tex"), SerializeField]
        Texture m_Texture;

        /// <summary>
        /// Per-triangle UVs: uv1 goes on the corner vertex, and uv2 and uv3 on the two arc points.
        /// </summary>
        private static Vector2 uv1 = new Vector2(0, 0);
        private static Vector2 uv2 = new Vector2(0, 1);
        private static Vector2 uv3 = new Vector2(1, 1);

        [SerializeField]
        private int segmentCount = 16;

        [SerializeField]
        private float gradientSize = 0.1f;

        protected Hole()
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

        public float GradientSize
        {
            set
            {
                if (gradientSize == value)
                    return;

                gradientSize = value;
                SetVerticesDirty();
            }

            get { return gradientSize; }
        }

        public override void SetNativeSize()
        {
            Texture tex = mainTexture;
            if (tex != null)
            {
                // Native size is the main texture's pixel size; the anchors are collapsed so that
                // sizeDelta becomes that absolute size.
                int w = Mathf.RoundToInt(tex.width);
                int h = Mathf.RoundToInt(tex.height);
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = new Vector2(w, h);
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            // Only r's width and height are used: vertices sit around the local origin, not offset
            // by r.x or r.y, and a and b are the ellipse half-axes.
            Rect r = GetPixelAdjustedRect();
            float a = r.width * 0.5f;
            float b = r.height * 0.5f;

            int count = 0;
            // p is the angle step, a quarter turn split into segmentCount parts, e.g. 16 gives
            // π/32 per step and 64 triangles in all. With segmentCount zero or less every loop is
            // skipped and the mesh is empty.
            float p = Mathf.PI / segmentCount * 0.5f;

            // First quadrant: angles 0..π/2, fanned to the top-right corner (a, b).
            for (int i = 0; i < segmentCount; i++)
            {
                float x0 = Mathf.Cos(i * p) * a;
                float y0 = Mathf.Sin(i * p) * b;
                float x1 = Mathf.Cos((i + 1) * p) * a;
                float y1 = Mathf.Sin((i + 1) * p) * b;

                var v0 = new Vector2(a, b);
                var v1 = new Vector2(x0, y0);
                var v2 = new Vector2(x1, y1);

                vh.AddVert(v0, this.color, uv1);
                vh.AddVert(v1, this.color, uv2);
                vh.AddVert(v2, this.color, uv3);

                // Indices are listed in reverse order of addition. Each triangle has its own three
                // vertices, so count advances by three.
                vh.AddTriangle(count + 2, count + 1, count);

                count += 3;
            }

            // Second quadrant: angles π/2..π, fanned to the top-left corner (-a, b).
            for (int i = segmentCount; i < segmentCount * 2; i++)
            {
                float x0 = Mathf.Cos(i * p) * a;
                float y0 = Mathf.Sin(i * p) * b;
                float x1 = Mathf.Cos((i + 1) * p) * a;
                float y1 = Mathf.Sin((i + 1) * p) * b;

                var v0 = new Vector2(-a, b);
                var v1 = new Vector2(x0, y0);
                var v2 = new Vector2(x1, y1);

                vh.AddVert(v0, this.color, uv1);
                vh.AddVert(v1, this.color, uv2);
                vh.AddVert(v2, this.color, uv3);

                vh.AddTriangle(count + 2, count + 1, count);

                count += 3;
            }

            // Third quadrant: angles π..3π/2, fanned to the bottom-left corner (-a, -b).
            for (int i = segmentCount * 2; i < segmentCount * 3; i++)
            {
                float x0 = Mathf.Cos(i * p) * a;
                float y0 = Mathf.Sin(i * p) * b;
                float x1 = Mathf.Cos((i + 1) * p) * a;
                float y1 = Mathf.Sin((i + 1) * p) * b;

                var v0 = new Vector2(-a, -b);
                var v1 = new Vector2(x0, y0);
                var v2 = new Vector2(x1, y1);

                vh.AddVert(v0, this.color, uv1);
                vh.AddVert(v1, this.color, uv2);
                vh.AddVert(v2, this.color, uv3);

                vh.AddTriangle(count + 2, count + 1, count);

                count += 3;
            }

            // Fourth quadrant: angles 3π/2..2π, fanned to the bottom-right corner; the last arc
            // point returns to angle 0.
            for (int i = segmentCount * 3; i < segmentCount * 4; i++)
            {
                float x0 = Mathf.Cos(i * p) * a;
                float y0 = Mathf.Sin(i * p) * b;
                float x1 = Mathf.Cos((i + 1) * p) * a;
                float y1 = Mathf.Sin((i + 1) * p) * b;

                var v0 = new Vector2(a, -b);
                var v1 = new Vector2(x0, y0);
                var v2 = new Vector2(x1, y1);

                vh.AddVert(v0, this.color, uv1);
                vh.AddVert(v1, this.color, uv2);
                vh.AddVert(v2, this.color, uv3);

                vh.AddTriangle(count + 2, count + 1, count);

                count += 3;
            }
        }
    }
}
