/*
 * Plain settable record of a battle result: placing order, kills, damage dealt, rating, time in
 * battle, and flags for disconnect, tutorial, winner and team battle end.
 */
using System;

namespace NORLAVEX.Battle.Domain
{
    public class BattleFinishModel
    {
        public int Order { get; set; }
        
        public int Kills { get; set; }
        
        public bool Disconnect { get; set; }
        
        public int DealDamage { get; set; }
        
        public int Rating { get; set; }
        
        public TimeSpan TimeInBattle { get; set; }
        
        public bool IsTutorial { get; set; }

        public bool Winner { get; set; }

        public bool IsTeamBattleEnd { get; set; }
    }
}
