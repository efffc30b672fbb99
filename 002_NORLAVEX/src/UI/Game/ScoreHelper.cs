/*
 * Scores a battle: 1200 damage and 3 kills each add 100, so 2400 damage with 1 kill gives about
 * 233.3.
 */
using UnityEngine;

namespace NORLAVEX.UI.Game
{
    public static class ScoreHelper
    {
        public static float GetPointsForBattle(float damageDealt, int kills)
        {
            return (damageDealt / 1200f + kills / 3f) * 100.0f;
        }
    }
}
