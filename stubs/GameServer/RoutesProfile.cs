// Stand-in for the game's server: the character's looks. A skin of the design is taken from the level it opens at,
// and its change price is taken off the wallet the account keeps.
using System.Linq;

namespace GameServer
{
    public static class RoutesProfile
    {
        private sealed class SkinRequest
        {
            public int SkinId { get; set; }
        }

        [Route("POST", "character/skin")]
        private static object ChangeSkin(Request request)
        {
            var account = request.RequireAccount();
            var skinId = request.Json<SkinRequest>().SkinId;
            var skin = request.Server.Snapshot.Skins.FirstOrDefault(s => s.Id == skinId);
            if (skin == null || account.Level < skin.MinPlayerLevel)
            {
                throw new HttpError(400, 0, "Skin " + skinId + " is not open to the player");
            }

            if (skin.ChangePrice != null && skinId != account.SkinId)
            {
                RoutesShop.Charge(account, skin.ChangePrice);
            }

            account.SkinId = skinId;
            return new {account.SkinId};
        }
    }
}
