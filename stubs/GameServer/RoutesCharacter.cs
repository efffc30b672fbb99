// Stand-in for the game's server: the signed-in player's character. Profile (character, account dates,
// leaderboard entry), perks, owned outfits and materials, and upgrades: research the next level for its cost in upgrade
// points, or reset them all and get the points back.
using System.Linq;

namespace GameServer
{
    public static class RoutesCharacter
    {
        [Route("GET", "character/profile")]
        private static object Profile(Request request)
        {
            var account = request.RequireAccount();
            var rank = request.Server.Accounts.All.Count(a => a.Rating > account.Rating) + 1;
            return new
            {
                Character = new
                {
                    Id = account.CharacterId,
                    account.Name,
                    account.Tag,
                    account.Level,
                    account.Xp,
                    account.UpgradePoints,
                    account.SkinId,
                    account.Wallet.Soft,
                    account.Wallet.Hard,
                    account.Wallet.Tokens,
                    account.TutorialCompleted
                },
                Meta = new
                {
                    account.RegistrationDate,
                    PrevLoginTime = account.LastLoginTime,
                    BeforePrevLoginTime = account.PrevLoginTime,
                    PrevLoginIP = account.LastAddress
                },
                Leaderboard = new
                {
                    account.CharacterId,
                    account.Name,
                    account.Level,
                    account.Rating,
                    account.TotalBattles,
                    Rank = rank
                }
            };
        }

        [Route("GET", "character/perks")]
        private static object Perks(Request request)
        {
            var account = request.RequireAccount();
            return new {Perks = account.Perks.Select(p => new {Id = p.Key, Level = p.Value})};
        }

        [Route("GET", "outfit/outfits")]
        private static object Outfits(Request request)
        {
            var account = request.RequireAccount();
            return new
            {
                Outfits = account.Outfits.Select(o => new
                {
                    o.Id,
                    o.Level,
                    SetId = request.Server.Snapshot.Outfits.Where(d => d.Id == o.Id).Select(d => d.SetId ?? -1).FirstOrDefault(),
                    o.Dressed
                })
            };
        }

        [Route("GET", "material/materials")]
        private static object Materials(Request request)
        {
            var account = request.RequireAccount();
            return new {Materials = account.Materials.Select(m => new {Id = m.Key, Amount = m.Value})};
        }

        [Route("GET", "upgrade/upgrades")]
        private static object Upgrades(Request request)
        {
            var account = request.RequireAccount();
            return new {Upgrades = account.Upgrades.Select(u => new {Id = u.Key, Level = u.Value})};
        }

        private sealed class UpgradeRequest
        {
            public int UpgradeId { get; set; }
        }

        [Route("POST", "upgrade/upgrade")]
        private static object Upgrade(Request request)
        {
            var account = request.RequireAccount();
            var upgradeId = request.Json<UpgradeRequest>().UpgradeId;
            var upgrade = request.Server.Snapshot.Upgrades.FirstOrDefault(u => u.Id == upgradeId);
            if (upgrade == null || !upgrade.ManualUpgrade)
            {
                throw new HttpError(400, 0, "No upgrade " + upgradeId + " to research");
            }

            int level;
            account.Upgrades.TryGetValue(upgradeId, out level);
            var next = upgrade.Levels.FirstOrDefault(l => l.Level == level + 1);
            if (next == null)
            {
                throw new HttpError(400, 0, "Upgrade " + upgradeId + " is at its last level");
            }

            if (account.Level < upgrade.OpensFromLevel || account.Level < next.OpensFromLevel)
            {
                throw new HttpError(400, 0, "Upgrade " + upgradeId + " opens at a higher level");
            }

            if (account.UpgradePoints < next.ResearchCost)
            {
                throw new HttpError(400, 0, "Not enough upgrade points");
            }

            account.UpgradePoints -= next.ResearchCost;
            account.Upgrades[upgradeId] = next.Level;
            return null;
        }

        [Route("POST", "upgrade/reset")]
        private static object ResetUpgrades(Request request)
        {
            var account = request.RequireAccount();
            foreach (var researched in account.Upgrades)
            {
                var upgrade = request.Server.Snapshot.Upgrades.FirstOrDefault(u => u.Id == researched.Key);
                if (upgrade != null)
                {
                    account.UpgradePoints += upgrade.Levels.Where(l => l.Level <= researched.Value).Sum(l => l.ResearchCost);
                }
            }

            account.Upgrades.Clear();
            return new {account.UpgradePoints};
        }
    }
}
