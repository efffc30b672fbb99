/*
 * Holds what a won bet pays: the constructor stores the materials list and the soft, hard and
 * token counts, which the get-only properties then expose unchanged.
 */
using System.Collections.Generic;
using NORLAVEX.Lobby.Screens.Workshop.Materials;

namespace NORLAVEX.Battle.Betting
{
    /// <summary>
    /// What a won bet pays: currencies, tokens and merged materials.
    /// </summary>
    public sealed class BetPrizeModel
    {
        public BetPrizeModel(List<MaterialItemModel> materials, int soft, int hard, int tokens)
        {
            // The caller's list is stored by reference, not copied, so later changes to it show
            // through Materials.
            Materials = materials;
            Soft = soft;
            Hard = hard;
            Tokens = tokens;
        }

        public List<MaterialItemModel> Materials { get; }

        public int Soft { get; }

        public int Hard { get; }

        public int Tokens { get; }
    }
}
