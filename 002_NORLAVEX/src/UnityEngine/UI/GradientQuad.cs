/*
 * Draws a rectangle filled with a multi-stop color gradient, optionally textured through a UV
 * sub-rectangle. Each pair of consecutive gradient color keys becomes one quad band. Bands stack
 * bottom to top for Vertical or left to right for Horizontal. Each band's two edges are tinted
 * with the graphic color times the key colors, so the GPU interpolates between them. Only the
 * gradient's color keys are read; its alpha keys play no part. The property setters mark the
 * graphic dirty, so the mesh is rebuilt through OnPopulateMesh on the next canvas update.
 */
using UnityEngine.Serialization;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Gradient Quad")]
    public class GradientQuad : MaskableGraphic
    {
        /// <summary>
        /// Picks the axis along which the gradient keys' time values are spread.
        /// </summary>
        public enum Orientation
        {
            Vertical,
            Horizontal
        }

        [FormerlySerializedAs("m_Tex"), SerializeField]
        Texture m_Texture;

        [SerializeField]
        private Orientation m_Orientation;

        /// <summary>
        /// Sampled sub-area of the texture in 0..1 units; the default covers the whole texture.
        /// </summary>
        [SerializeField]
        private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        [SerializeField]
        private Gradient m_Gradient = new Gradient();

        /// <summary>
        /// Turning off legacy mesh generation makes Graphic build its geometry through
        /// OnPopulateMesh(VertexHelper).
        /// </summary>
        protected GradientQuad()
        {
            useLegacyMeshGeneration = false;
        }

        public override Texture mainTexture
        {
            get
            {
                // Falls back first to the material's texture and then to the shared white texture,
                // so an untextured quad still shows its vertex colors.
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

        public Gradient gradient
        {
            get { return m_Gradient; }
            set
            {
                // Compares references, so reassigning the same Gradient instance after changing
                // its keys returns early and marks nothing dirty.
                if (m_Gradient == value)
                    return;

                m_Gradient = value;
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }

        public Orientation orientation
        {
            get { return m_Orientation; }
            set
            {
                if (m_Orientation != value)
                {
                    m_Orientation = value;
                    SetVerticesDirty();
                    SetMaterialDirty();
                }
            }
        }

        public Rect uvRect
        {
            get { return m_UVRect; }
            set
            {
                // A UV change only moves texture coordinates, so only the vertices are marked
                // dirty, not the material.
                if (m_UVRect != value)
                {
                    m_UVRect = value;
                    SetVerticesDirty();
                }
            }
        }

        public override void SetNativeSize()
        {
            Texture tex = mainTexture;
            if (tex != null)
            {
                // Native size is the texture's pixel size scaled by the UV rect, e.g. a 256x128
                // texture with uvRect width 0.5 and height 1 gives 128x128.
                int w = Mathf.RoundToInt(tex.width * uvRect.width);
                int h = Mathf.RoundToInt(tex.height * uvRect.height);
                // Collapsing the anchors to anchorMin makes sizeDelta the absolute size rather
                // than an offset from the anchored area.
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = new Vector2(w, h);
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            var texture = mainTexture;
            vh.Clear();

            if (texture != null)
            {
                var r = GetPixelAdjustedRect();
                // v holds the pixel-adjusted rect as (xMin, yMin, xMax, yMax).
                var v = new Vector4(r.x, r.y, r.x + r.width, r.y + r.height);
                // texture.width * texelSize.x is 1 when texelSize is the reciprocal of the size,
                // so the UVs below stay in uvRect's 0..1 units.
                var texWidth = texture.width * texture.texelSize.x;
                var texHeight = texture.height * texture.texelSize.y;

                switch (m_Orientation)
                {
                    case Orientation.Vertical:
                        {
                            int offset = 0;

                            // With n color keys this emits n-1 bands; with fewer than two keys the
                            // loop does not run and the mesh stays empty.
                            for (int i = 0; i < m_Gradient.colorKeys.Length - 1; i++)
                            {
                                // color1 belongs to key i at the band's lower edge and color0 to
                                // key i+1 at its upper edge, each multiplied by the graphic's
                                // color.
                                var color0 = color * m_Gradient.colorKeys[i + 1].color;
                                var color1 = color * m_Gradient.colorKeys[i].color;
                                float time0 = m_Gradient.colorKeys[i].time;
                                float time1 = m_Gradient.colorKeys[i + 1].time;
                                // Key times map linearly from bottom to top, e.g. a rect spanning
                                // y -50..50 with keys at 0 and 0.5 gives a band from -50 to 0.
                                float y0 =
                                    Mathf.Lerp(v.y, v.w, time0);
                                float y1 =
                                    Mathf.Lerp(v.y, v.w, time1);
                                // V follows the same key time along uvRect's vertical range, so
                                // the texture runs continuously across bands instead of restarting
                                // in each one.
                                float v0 =
                                    Mathf.Lerp(m_UVRect.yMin * texHeight, m_UVRect.yMax * texHeight, time0);
                                float v1 =
                                    Mathf.Lerp(m_UVRect.yMin * texHeight, m_UVRect.yMax * texHeight, time1);


                                // Vertices go bottom-left, top-left, top-right, bottom-right; the
                                // triangles 0-1-2 and 2-3-0 together cover the quad.
                                vh.AddVert(new Vector3(v.x, y0), color1, new Vector2(m_UVRect.xMin * texWidth, v0));
                                vh.AddVert(new Vector3(v.x, y1), color0, new Vector2(m_UVRect.xMin * texWidth, v1));
                                vh.AddVert(new Vector3(v.z, y1), color0, new Vector2(m_UVRect.xMax * texWidth, v1));
                                vh.AddVert(new Vector3(v.z, y0), color1, new Vector2(m_UVRect.xMax * texWidth, v0));

                                vh.AddTriangle(offset, offset + 1, offset + 2);
                                vh.AddTriangle(offset + 2, offset + 3, offset);

                                // Each band adds four vertices it does not share, so the triangle
                                // indices advance by four.
                                offset += 4;
                            }

                            break;
                        }
                    case Orientation.Horizontal:
                        {
                            int offset = 0;

                            // Mirrors the Vertical case with x and u in place of y and v, so key
                            // times run from left to right.
                            for (int i = 0; i < m_Gradient.colorKeys.Length - 1; i++)
                            {
                                var color0 = color * m_Gradient.colorKeys[i + 1].color;
                                var color1 = color * m_Gradient.colorKeys[i].color;
                                float time0 = m_Gradient.colorKeys[i].time;
                                float time1 = m_Gradient.colorKeys[i + 1].time;
                                float x0 =
                                    Mathf.Lerp(v.x, v.z, time0);
                                float x1 =
                                    Mathf.Lerp(v.x, v.z, time1);
                                float u0 =
                                    Mathf.Lerp(m_UVRect.xMin * texWidth, m_UVRect.xMax * texWidth, time0);
                                float u1 =
                                    Mathf.Lerp(m_UVRect.xMin * texWidth, m_UVRect.xMax * texWidth, time1);

                                vh.AddVert(new Vector3(x0, v.y), color1, new Vector2(u0, m_UVRect.yMin * texHeight));
                                vh.AddVert(new Vector3(x0, v.w), color1, new Vector2(u0, m_UVRect.yMax * texHeight));
                                vh.AddVert(new Vector3(x1, v.w), color0, new Vector2(u1, m_UVRect.yMax * texHeight));
                                vh.AddVert(new Vector3(x1, v.y), color0, new Vector2(u1, m_UVRect.yMin * texHeight));

                                vh.AddTriangle(offset, offset + 1, offset + 2);
                                vh.AddTriangle(offset + 2, offset + 3, offset);

                                offset += 4;
                            }

                            break;
                        }
                }


            }
        }
    }
}
