/*
 * Draws an elliptical ring divided into segmentCount equal angular slots, of which only the first
 * segmentCurrent are filled. Each filled segment spans its slot minus a gap set by distance. It is
 * split into smooth/segmentCount quads, so the curve stays round. The ring's inner edge sits at (1
 * - size) of the outer radii. The setters mark vertices dirty, so OnPopulateMesh rebuilds from
 * these fields.
 */
using UnityEngine.Serialization;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Radial Segmentation", 15)]
    public class RadialSegmentation : MaskableGraphic
    {
        [FormerlySerializedAs("m_Tex"), SerializeField]
        Texture m_Texture;

        [SerializeField]
        private float distance = 0.0f;

        [SerializeField]
        private int segmentCount = 16;

        [SerializeField]
        private int segmentCurrent = 16;

        [SerializeField]
        private int smooth = 32;

        [SerializeField]
        private float size = 0.1f;

        /// <summary>
        /// Each quad's corner UVs in order: inner start, outer start, outer end, inner end.
        /// </summary>
        private static Vector2 uv1 = new Vector2(0, 0);

        private static Vector2 uv2 = new Vector2(0, 1);

        private static Vector2 uv3 = new Vector2(1, 1);

        private static Vector2 uv4 = new Vector2(1, 0);

        protected RadialSegmentation()
        {
            useLegacyMeshGeneration = false;
            // Off by default, so the ring does not block UI raycasts.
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

        public int SegmentCurrent
        {
            set
            {
                if (segmentCurrent == value)
                    return;

                segmentCurrent = value;
                SetVerticesDirty();
            }

            get { return segmentCurrent; }
        }

        public int Smooth
        {
            set
            {
                if (smooth == value)
                    return;

                smooth = value;
                SetVerticesDirty();
            }

            get { return smooth; }
        }

        public float Distance
        {
            set
            {
                // The approximate comparison means a change within float tolerance does not
                // rebuild the mesh.
                if (Mathf.Approximately(distance, value))
                    return;

                distance = value;
                SetVerticesDirty();
            }

            get { return distance; }
        }

        public float Size
        {
            set
            {
                if (Mathf.Approximately(size, value))
                    return;

                size = value;
                SetVerticesDirty();
            }

            get { return size; }
        }

        public override void SetNativeSize()
        {
            Texture tex = mainTexture;
            if (tex != null)
            {
                // Native size is the texture's pixel size, applied after the anchors are
                // collapsed.
                int w = Mathf.RoundToInt(tex.width);
                int h = Mathf.RoundToInt(tex.height);
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = new Vector2(w, h);
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = GetPixelAdjustedRect();
            // s is the inner radius as a fraction of the outer, e.g. size 0.1 gives 0.9. A size of
            // 1 or more gives 0, turning segments into solid wedges, and a negative size clamps to
            // 1, giving zero thickness.
            var s = Mathf.Clamp01(1.0f - size);
            float a = r.width * 0.5f;
            float b = r.height * 0.5f;

            // Integer division: smooth 32 over 16 segments gives 2 quads per segment, and a smooth
            // below segmentCount still gives 1. A segmentCount of zero makes this division throw.
            int smoothSegment = this.smooth / segmentCount;
            if (smoothSegment < 1)
            {
                smoothSegment = 1;
            }

            // Clamps the serialized field itself, so a larger value set earlier stays reduced
            // after this rebuild.
            if (segmentCurrent > segmentCount)
                segmentCurrent = segmentCount;

            int count = 0;
            // One slot spans 2π/segmentCount; segments start at angle 0 on the +x axis and advance
            // toward +y.
            float p = Mathf.PI / segmentCount * 2f;
            for (int i = 0; i < segmentCurrent; i++)
            {
                for (int j = 0; j < smoothSegment; ++j)
                {
                    // k is each slice's share of the slot. With distance 0.25 and 2 slices, k =
                    // 0.375, so the filled part covers 0..0.75 of the slot and the last quarter is
                    // the gap.
                    float k = (1.0f - distance) / smoothSegment;
                    float a0 = k * j;
                    float a1 = k * (j + 1);
                    float x0 = Mathf.Cos((i + a0) * p) * a;
                    float y0 = Mathf.Sin((i + a0) * p) * b;
                    float x1 = Mathf.Cos((i + a1) * p) * a;
                    float y1 = Mathf.Sin((i + a1) * p) * b;

                    var step1 = new Vector2(x0, y0);
                    // Inner points are the outer ellipse points scaled toward the center by s.
                    var step1reduce = step1 * s;
                    var step2 = new Vector2(x1, y1);
                    var step2reduce = step2 * s;

                    vh.AddVert(step1reduce, this.color, uv1);
                    vh.AddVert(step1, this.color, uv2);
                    vh.AddVert(step2, this.color, uv3);
                    vh.AddVert(step2reduce, this.color, uv4);

                    // Two triangles cover each slice's quad, and each slice has four vertices of
                    // its own, so count advances by four.
                    vh.AddTriangle(count + 2, count + 1, count);
                    vh.AddTriangle(count, count + 3, count + 2);

                    count += 4;
                }
            }
        }
    }
}
