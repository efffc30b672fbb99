/*
 * Displays the winning player's name on a tag, and Init copies the given name into its text.
 */
using TMPro;
using UnityEngine;

namespace NORLAVEX.UI.Game
{
    public class WinnerTag : MonoBehaviour
    {
        #region Fields

        [SerializeField] private TMP_Text _playerName;

        #endregion

        #region Methods

        public void Init(string playerName)
        {
            _playerName.text = playerName;
        }

        #endregion
    }
}
