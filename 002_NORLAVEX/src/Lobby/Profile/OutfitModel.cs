/*
 * Outfit entry whose Id, Level and SetId are fixed; only Dressed can change after construction.
 */
using NORLAVEX.Lobby.Rest.Api.Model;
using ModelOutfit = NORLAVEX.Lobby.Rest.Api.Model.Outfit;

namespace NORLAVEX.Lobby.Profile
{
    public class OutfitModel : IOutfitModel
    {
        /// <summary>
        /// When omitted, setId defaults to -1 and dressed defaults to false.
        /// </summary>
        public OutfitModel(int id, int level, int setId = -1, bool dressed = false)
        {
            Id       = id;
            Level    = level;
            SetId    = setId;
            Dressed  = dressed;
        }

        public int Id { get; }
        public int Level { get; }
        public int SetId { get; }
        public bool Dressed { get; set; }
    }
}
