// Stand-in for UnityEngine (Unity engine): asset types (textures, sprites, materials, meshes, clips, text, curves) —
// blank placeholders that keep their sizes and values and draw nothing.
using System;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset() : this(new byte[0])
        {
        }

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text => Encoding.UTF8.GetString(_bytes);
        public byte[] bytes => _bytes;
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0
    }

    public class Texture : Object
    {
        public int width { get; protected set; } = 2;
        public int height { get; protected set; } = 2;
        public TextureWrapMode wrapMode { get; set; }
        public Vector2 texelSize => new Vector2(1f / width, 1f / height);
    }

    // A new texture is all white (blank paper for placeholder art).
    public sealed class Texture2D : Texture
    {
        private Color[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Resize(width, height);
        }

        private void Resize(int w, int h)
        {
            width = Math.Max(w, 1);
            height = Math.Max(h, 1);
            _pixels = new Color[width * height];
            for (int i = 0; i < _pixels.Length; i++)
            {
                _pixels[i] = Color.white;
            }
        }

        /// <summary>
        /// Out-of-range coordinates are always clamped, whatever wrapMode is; Unity repeats them
        /// under Repeat.
        /// </summary>
        private int Index(int x, int y) => Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);
        public Color GetPixel(int x, int y) => _pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color color) => _pixels[Index(x, y)] = color;

        /// <summary>
        /// Empty, where Unity uploads pixels to the GPU; here SetPixel changes already show in
        /// GetPixel.
        /// </summary>
        public void Apply()
        {
        }

        // Lays the textures side by side in one row (pixels are not copied) and returns their UV rects.
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
        {
            // maximumAtlasSize and makeNoLongerReadable are ignored, and Unity may shrink textures
            // to fit, which this never does.
            int totalWidth = 0, maxHeight = 1;
            foreach (Texture2D t in textures)
            {
                totalWidth += t.width + padding;
                maxHeight = Math.Max(maxHeight, t.height);
            }
            Resize(totalWidth, maxHeight);
            Rect[] rects = new Rect[textures.Length];
            for (int i = 0, x = 0; i < textures.Length; x += textures[i].width + padding, i++)
            {
                rects[i] = new Rect((float)x / width, 0f, (float)textures[i].width / width, (float)textures[i].height / height);
            }
            return rects;
        }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }

        public bool Create() => true;
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// Rect, pivot and pixelsPerUnit are dropped; Unity keeps them on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture };
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader, whereas Unity gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

        public void SetFloat(string name, float value)
        {
        }

        public void SetColor(string name, Color value)
        {
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
        public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
        public int subMeshCount { get; set; } = 1;
        public int vertexCount => vertices.Length;

        public void RecalculateBounds()
        {
        }

        /// <summary>
        /// Empty: the mesh keeps its own data, whereas Unity fills it with the combined meshes.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
        }
    }

    public struct BoneWeight
    {
        public int boneIndex0 { get; set; }
        public int boneIndex1 { get; set; }
        public int boneIndex2 { get; set; }
        public int boneIndex3 { get; set; }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public enum AudioType
    {
        UNKNOWN = 0,
        MPEG = 13,
        OGGVORBIS = 14,
        WAV = 20
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AnimationClip : Object
    {
    }

    [Serializable]
    public sealed class AnimationCurve
    {
        /// <summary>
        /// The arguments are ignored and the curve has no keys; Unity's curve has two.
        /// </summary>
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve();
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time)
        {
            color = col;
            this.time = time;
        }
    }

    [Serializable]
    public sealed class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; } = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
    }
}
