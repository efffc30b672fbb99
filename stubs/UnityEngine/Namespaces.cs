// Stand-in for UnityEngine.Serialization, UnityEngine.Audio and UnityEngine.U2D (Unity engine): the attribute,
// mixer group and sprite atlas the callers name.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
            this.oldName = oldName;
        }

        public string oldName { get; private set; }
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.U2D
{
    // Blank atlas: every sprite name gives a blank placeholder sprite.
    public sealed class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name)
        {
            Sprite sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }
    }
}
