/*
 * Turns a target view into its teammate form by showing the teammate container and hiding the
 * enemy container and name plate. It then picks the teammate icon sprite for the given team color.
 * Colors other than Blue, Magenta and Red match no case and leave the previous sprite in place.
 */
using NORLAVEX.Squad.Model;
using JetBrains.Annotations;
using UnityEngine;

namespace NORLAVEX.Targets
{
    public class TeamTargetSelectableView : TargetSelectableView
    {
        [SerializeField, UsedImplicitly] private GameObject _teammateContainer;
        [SerializeField, UsedImplicitly] private GameObject _enemyContainer;
        [SerializeField, UsedImplicitly] private SpriteRenderer _teammateIcon;
        
        [UsedImplicitly, SerializeField] private Sprite _blueMarker;
        [UsedImplicitly, SerializeField] private Sprite _magentaMarker;
        [UsedImplicitly, SerializeField] private Sprite _redMarker;

        public void ShowTeammate(TeamMemberColor color)
        {
            _teammateContainer.SetActive(true);
            _enemyContainer.SetActive(false);
            NameConainer.SetActive(false);

            switch (color)
            {
                case TeamMemberColor.Blue:
                    _teammateIcon.sprite = _blueMarker;
                    break;
                case TeamMemberColor.Magenta:
                    _teammateIcon.sprite = _magentaMarker;
                    break;
                case TeamMemberColor.Red:
                    _teammateIcon.sprite = _redMarker;
                    break;
            }
        }
    }
}
