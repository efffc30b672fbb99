using UnityEngine;

namespace NORLAVEX.Lobby.Screens.BattleInfo.Weapons
{
    /// <summary>
    /// One row of the battle-info weapon list; pooled by WeaponItemPool.
    /// </summary>
    public class WeaponListItem : MonoBehaviour
    {
    }
}
