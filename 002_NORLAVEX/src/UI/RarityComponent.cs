/*
 * Shows one background per rarity and hides the rest; CurrentRaityGradientQuad returns the visible
 * one.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.UI
{
    public class RarityComponent : MonoBehaviour
    {
        [SerializeField]
        [UsedImplicitly]
        private GradientQuad[] _rarityBackgrounds;

        private int _rarity;

        public GradientQuad CurrentRaityGradientQuad => _rarityBackgrounds[_rarity];

        public void SetRarity(int rarity)
        {
            _rarity = rarity;
            // Converts the 1-based rarity to an index clamped to the array: with 5 backgrounds,
            // rarity 3 gives 2, rarity 9 gives 4, and rarity 0 gives -1, which the next line
            // raises to 0.
            _rarity = _rarity - 1 >= _rarityBackgrounds.Length ? _rarityBackgrounds.Length - 1 : _rarity - 1;
            _rarity = _rarity < 0 ? 0 : _rarity;

            for (int i = 0; i < _rarityBackgrounds.Length; i++)
            {
                _rarityBackgrounds[i].gameObject.SetActive(i == _rarity);
            }
        }
    }
}
