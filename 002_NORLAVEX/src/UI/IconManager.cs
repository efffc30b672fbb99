/*
 * Kept alive across scene loads; GetIcon asks each atlas in array order for the named sprite and
 * returns the first match, or null when none has it.
 */
using UnityEngine;
using UnityEngine.U2D;

namespace NORLAVEX.UI
{
    public class IconManager : MonoBehaviour
    {
        public SpriteAtlas[] IconsAtlases;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public Sprite GetIcon(string name)
        {
            for (int i = 0; i < IconsAtlases.Length; i++)
            {
                Sprite sprite = IconsAtlases[i].GetSprite(name);
                if (sprite != null)
                {
                    return sprite;
                }
            }

            return null;
        }
    }
}
