/*
 * An info view bound to one ITargetSelectable that carries a player name and can be shown,
 * deactivated or hidden. ApplyTarget's name defaults to null.
 */
using NORLAVEX.UI.Game;

namespace NORLAVEX.Targets
{
    public interface ITargetSelectableView : IInfoView
    {
        ITargetSelectable Target { get; }
        string PlayerName { get; set; }
        bool HidedTarget { get; }
        bool Selectable { get; }

        void ApplyTarget(ITargetSelectable target, string targetName = null);
        void Show(bool active);
        void Deactivate();
        void HideTarget(bool hide);

    }
}
