namespace NORLAVEX.Battle.Popups
{
    /// <summary>
    /// Spectator view of a squad match, set in the popup layer when a dead player continues
    /// watching; its bet widget bets on the watched player's team.
    /// </summary>
    public class SquadBattleSpectatorPopup : SoloBattleSpectatorPopup
    {
    }
}
