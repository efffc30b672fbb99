/*
 * Draws a UI vignette as a mesh whose vertex colours blend from the graphic's outer edge to an
 * inner boundary, so the fade comes from colour interpolation across triangles rather than from a
 * texture. Public fields plus the texture, Tiling and Offset properties hold the settings, and the
 * setters mark the graphic dirty so Unity rebuilds the mesh through OnPopulateMesh. OnPopulateMesh
 * derives two colours and the geometry sizes from the pixel-adjusted rect. It then builds either
 * four trapezoids along the rect edges (Square) or a ring of segments around the local origin
 * (Ellipse, Circle). Ring vertices take UVs from GenerateUVFromPosition.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Vignette", 14)]
    public class Vignette : MaskableGraphic
    {
        public enum RenderMode
        {
            Ellipse,
            Circle,
            Square
        }
        public enum MappingMode
        {
            Planar,
            Strip
        }

        /// <summary>
        /// FormerlySerializedAs lets data saved under the old field name load into this field; a
        /// null value makes mainTexture fall back to the material's texture or white.
        /// </summary>
        [FormerlySerializedAs("m_Tex")]
        [SerializeField] 
        private Texture m_Texture = null;

        /// <summary>
        /// When true, OnPopulateMesh replaces both computed colours with gray-based ones before any
        /// geometry is built.
        /// </summary>
        [SerializeField]
        private bool overlayColorMode = false;

        public RenderMode renderMode = RenderMode.Ellipse;
        public MappingMode mappingMode = MappingMode.Planar;

        /// <summary>
        /// Applied in GenerateUVFromPosition after the position mapping: UVs are multiplied by
        /// tiling, then offset is added.
        /// </summary>
        [SerializeField] 
        private Vector2 tiling = new Vector2(1, 1);

        [SerializeField] 
        private Vector2 offset = new Vector2(0, 0);

        /// <summary>
        /// From 0 to 0.5 this shrinks the inner boundary from full radius to the centre; above 0.5
        /// it also raises the alpha of the inner vertices.
        /// </summary>
        [Range(0, 1)] 
        public float size = 0.25f;

        [Range(0, 1)] 
        public float intencity = 1;

        /// <summary>
        /// Range limits only the inspector; each segment adds four unshared vertices and two
        /// triangles, so 32 gives 128 vertices.
        /// </summary>
        [Range(10, 64)] 
        public int segmentCount = 32;

        protected Vignette()
        {
            // Turning legacy generation off routes mesh building through
            // OnPopulateMesh(VertexHelper); raycastTarget false keeps the overlay from catching
            // pointer events.
            useLegacyMeshGeneration = false;
            raycastTarget = false;
        }

        public override Texture mainTexture
        {
            get
            {
                // Falls back first to the material's main texture, then to the built-in white
                // texture, so a texture is always returned.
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
                // The texture feeds mainTexture, which the canvas renderer uses with the material,
                // so both the mesh and the material are rebuilt.
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }

        public Vector2 Tiling
        {
            get => tiling;
            set
            {
                if (tiling == value)
                {
                    return;
                }

                tiling = value;
                // Tiling is baked into vertex UVs, so only a vertex rebuild is needed, not a
                // material one.
                SetVerticesDirty();
            }
        }

        public Vector2 Offset
        {
            get => offset;
            set
            {
                if (offset == value)
                {
                    return;
                }

                offset = value;
                SetVerticesDirty();
            }
        }

        override public void SetNativeSize()
        {
            Texture tex = mainTexture;
            if (tex != null)
            {
                int w = Mathf.RoundToInt(tex.width);
                int h = Mathf.RoundToInt(tex.height);
                // Collapsing the anchors makes sizeDelta equal the rect's full size, so the rect
                // becomes exactly the texture's pixel size.
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = new Vector2(w, h);
            }
        }

        /// <summary>
        /// Maps a position relative to the local origin into UV space: with width 800, x = 400
        /// gives 400/800 + 0.5 = 1 and x = -400 gives 0, before tiling and offset.
        /// </summary>
        private Vector2 GenerateUVFromPosition(Rect screenRect, Vector2 pos)
        {
            var x = pos.x / screenRect.width + s_uvSpread;
            var y = pos.y / screenRect.height + s_uvSpread;
            return new Vector2(x , y) * tiling + offset;
        }

        const float s_uvSpread = 0.5f;
        /// <summary>
        /// Enlarges the ring radii by 2.5 percent.
        /// </summary>
        const float s_scaleFactor = 1.025f;

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            var texture = mainTexture;
            vh.Clear();

            Rect pixelAdjustedRect = GetPixelAdjustedRect();
            // Used at the full-radius ring points and the rect edges, so the edge shows at
            // intencity times the graphic's alpha.
            Color innerVertColor = new Color(color.r, color.g, color.b, intencity * color.a);
            //Consider size factor for alpha
            var outerAlpha = size >= 0.5
                ? Mathf.Clamp01(intencity * (size - 0.5f) * 2f)
                : 0f;
            // With size 0.75 and intencity 1, outerAlpha is 0.5, giving half of color.a at the
            // inner vertices; any size below 0.5 leaves them fully transparent.
            Color outerVertColor = new Color(color.r, color.g, color.b, outerAlpha * color.a);

            if (overlayColorMode)
            {
                // Gray has alpha 1, so in this mode the inner vertices are opaque gray and the
                // edge blends from gray toward color by intencity times color.a.
                outerVertColor = Color.gray;
                innerVertColor = Color.Lerp(Color.gray, color, intencity * color.a);
            }

            float scaleFactor = s_scaleFactor;

            // size 0.25 gives 0.5, putting inner vertices halfway to the origin; size 0.5 or more
            // gives 0 and collapses them onto the origin.
            float innerScale = Mathf.Clamp01(1 - size * 2);
            // Half the rect diagonal, scaled: an 800x600 rect gives 1000 * 0.5 * 1.025 = 512.5.
            float cornerDistance = Mathf.Sqrt(Mathf.Pow(pixelAdjustedRect.width, 2) + Mathf.Pow(pixelAdjustedRect.height, 2)) * 0.5f * scaleFactor;
            float clampedSize = Mathf.Min(pixelAdjustedRect.width, pixelAdjustedRect.height);
            // An 800-wide rect gives 800 * 0.75 * 1.025 = 615 along x.
            float xRad = pixelAdjustedRect.width * 0.75f * scaleFactor;
            float yRad = pixelAdjustedRect.height * 0.75f * scaleFactor;

            if (renderMode == RenderMode.Square)
            {
                // For 800x600 and size 0.25 the border is 600 * 0.25 = 150; size is capped at 0.5,
                // where the border reaches the middle of the shorter side.
                float squareWidth = clampedSize * Mathf.Clamp(size, 0, 0.5f);

                #region top quad
                // Top left corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x, pixelAdjustedRect.y), innerVertColor, Vector2.zero);
                // Top right corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x + pixelAdjustedRect.width, pixelAdjustedRect.y), innerVertColor, Vector2.zero);
                // Bottom right corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x + pixelAdjustedRect.width - squareWidth, pixelAdjustedRect.y + squareWidth), outerVertColor, Vector2.zero);
                // Bottom left corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x + squareWidth, pixelAdjustedRect.y + squareWidth), outerVertColor, Vector2.zero);

                // Indices come from currentVertCount, so they address the four vertices just
                // added; all Square vertices use UV zero, so tiling and offset have no effect
                // here.
                var vertexCount = vh.currentVertCount;

                vh.AddTriangle(vertexCount - 2, vertexCount - 3, vertexCount - 4);
                vh.AddTriangle(vertexCount - 4, vertexCount - 1, vertexCount - 2);
                #endregion

                #region bottom quad
                // Same trapezoid as above, mirrored to the edge at y + height.
                vh.AddVert(new Vector3(pixelAdjustedRect.x, pixelAdjustedRect.y + pixelAdjustedRect.height), innerVertColor, Vector2.zero);
                vh.AddVert(new Vector3(pixelAdjustedRect.x + pixelAdjustedRect.width, pixelAdjustedRect.y + pixelAdjustedRect.height), innerVertColor, Vector2.zero);
                vh.AddVert(new Vector3(pixelAdjustedRect.x + pixelAdjustedRect.width - squareWidth, pixelAdjustedRect.y + pixelAdjustedRect.height - squareWidth), outerVertColor, Vector2.zero);
                vh.AddVert(new Vector3(pixelAdjustedRect.x + squareWidth, pixelAdjustedRect.y + pixelAdjustedRect.height - squareWidth), outerVertColor, Vector2.zero);

                vertexCount = vh.currentVertCount;

                vh.AddTriangle(vertexCount - 4, vertexCount - 3, vertexCount - 2);
                vh.AddTriangle(vertexCount - 2, vertexCount - 1, vertexCount - 4);
                #endregion

                #region left quad
                // Top left corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x, pixelAdjustedRect.y), innerVertColor, Vector2.zero);
                // Top right corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x + squareWidth, pixelAdjustedRect.y + squareWidth), outerVertColor, Vector2.zero);

                // Bottom left corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x, pixelAdjustedRect.y + pixelAdjustedRect.height), innerVertColor, Vector2.zero);
                // Bottom right corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x + squareWidth, pixelAdjustedRect.y + pixelAdjustedRect.height - squareWidth), outerVertColor, Vector2.zero);

                // Left edge: the two rect corners at x and the two inset points at x +
                // squareWidth, which all four quads share.
                vertexCount = vh.currentVertCount;

                vh.AddTriangle(vertexCount - 2, vertexCount - 3, vertexCount - 4);
                vh.AddTriangle(vertexCount - 2, vertexCount - 1, vertexCount - 3);
                #endregion

                #region right quad
                // Top left corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x + pixelAdjustedRect.width, pixelAdjustedRect.y), innerVertColor, Vector2.zero);
                // Top right corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x + pixelAdjustedRect.width - squareWidth, pixelAdjustedRect.y + squareWidth), outerVertColor, Vector2.zero);

                // Bottom left corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x + pixelAdjustedRect.width, pixelAdjustedRect.y + pixelAdjustedRect.height), innerVertColor, Vector2.zero);
                // Bottom right corner
                vh.AddVert(new Vector3(pixelAdjustedRect.x + pixelAdjustedRect.width - squareWidth, pixelAdjustedRect.y + pixelAdjustedRect.height - squareWidth), outerVertColor, Vector2.zero);

                // Mirror of the left quad at the edge x + width.
                vertexCount = vh.currentVertCount;

                vh.AddTriangle(vertexCount - 2, vertexCount - 3, vertexCount - 4);
                vh.AddTriangle(vertexCount - 2, vertexCount - 1, vertexCount - 3);
                #endregion

                // Returning here keeps Square out of the ring code; the inset rectangle inside the
                // border gets no triangles.
                return;
            }

            if (renderMode == RenderMode.Ellipse)
            {
                int vertexIndex = 0;
                // One full turn split into segmentCount steps: 32 segments gives about 0.196
                // radians each.
                float increment = Mathf.PI / segmentCount * 2;
                for (int i = 0; i < segmentCount; i++)
                {
                    Vector2 p0 = new Vector2(Mathf.Cos(i * increment) * xRad, Mathf.Sin(i * increment) * yRad);
                    // The inner point lies on the same ray, scaled toward the origin by
                    // innerScale.
                    Vector2 p1 = p0 * innerScale;
                    Vector2 p2 = new Vector2(Mathf.Cos((i + 1) * increment) * xRad, Mathf.Sin((i + 1) * increment) * yRad);

                    Vector2 p3 = p2 * innerScale;
                    // Added as p1, p0, p2, p3 at offsets 0 to 3, so triangles (2,1,0) and (0,3,2)
                    // cover the quad between the two rays.
                    vh.AddVert(p1, outerVertColor, GenerateUVFromPosition(pixelAdjustedRect, p1));
                    vh.AddVert(p0, innerVertColor, GenerateUVFromPosition(pixelAdjustedRect, p0));

                    vh.AddVert(p2, innerVertColor, GenerateUVFromPosition(pixelAdjustedRect, p2));
                    vh.AddVert(p3, outerVertColor, GenerateUVFromPosition(pixelAdjustedRect, p3));

                    vh.AddTriangle(vertexIndex + 2, vertexIndex + 1, vertexIndex + 0);
                    vh.AddTriangle(vertexIndex + 0, vertexIndex + 3, vertexIndex + 2);
                    vertexIndex += 4;
                }
            }
            else if (renderMode == RenderMode.Circle)
            {
                int vertexIndex = 0;
                float increment = Mathf.PI / segmentCount * 2;
                for (int i = 0; i < segmentCount; i++)
                {
                    // Uses cornerDistance on both axes, so the ring stays circular whatever the
                    // rect's aspect ratio.
                    Vector2 p0 = new Vector2(Mathf.Cos(i * increment), Mathf.Sin(i * increment)) * cornerDistance;
                    Vector2 p1 = p0 * innerScale;
                    Vector2 p2 = new Vector2(Mathf.Cos((i + 1) * increment), Mathf.Sin((i + 1) * increment)) * cornerDistance;
                    Vector2 p3 = p2 * innerScale;
                    vh.AddVert(p1, outerVertColor, GenerateUVFromPosition(pixelAdjustedRect, p1));
                    vh.AddVert(p0, innerVertColor, GenerateUVFromPosition(pixelAdjustedRect, p0));

                    vh.AddVert(p2, innerVertColor, GenerateUVFromPosition(pixelAdjustedRect, p2));
                    vh.AddVert(p3, outerVertColor, GenerateUVFromPosition(pixelAdjustedRect, p3));

                    vh.AddTriangle(vertexIndex + 2, vertexIndex + 1, vertexIndex + 0);
                    vh.AddTriangle(vertexIndex + 0, vertexIndex + 3, vertexIndex + 2);
                    vertexIndex += 4;
                }
            }
        }
    }
}
