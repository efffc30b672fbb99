/*
 * Declares an upgrade entry: its design Upgrade, a settable level, research cost, next level data
 * and a list of modifiers.
 */
using System.Collections.Generic;
using Design.Model.Entity;
using Design.Model.Entity.Modifiers;

namespace NORLAVEX.Lobby.Profile
{
    public interface IUpgradeModel
    {
        Upgrade Upgrade { get; }
        int Level { get; set; }
        int ResearchCost { get; }
        UpgradeLevel NextLevelUpgrade { get; }
        List<Modifier> Modifiers { get; }
    }
}
