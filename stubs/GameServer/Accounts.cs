// Stand-in for the game's server: the accounts, kept in memory (gone when the server stops). A new account
// starts from the design data's CharacterInitialSettings. Routes add the fields they need to Account.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace GameServer
{
    public sealed class Wallet
    {
        public int Soft { get; set; }
        public int Hard { get; set; }
        public int Tokens { get; set; }
    }

    public sealed class OwnedOutfit
    {
        public int Id { get; set; }
        public int Level { get; set; }
        public bool Dressed { get; set; }
    }

    public sealed class Account
    {
        public string Id { get; set; }
        public string Secret { get; set; }
        public string CharacterId { get; set; }
        public string Token { get; set; }
        public string Name { get; set; }
        public string Tag { get; set; }
        public string ReferralTag { get; set; }
        public string AdvertisingId { get; set; }
        public string FacebookId { get; set; }
        public string CountryCode { get; set; }
        public string LastAddress { get; set; }
        public DateTime RegistrationDate { get; set; }
        public DateTime LastLoginTime { get; set; }
        public DateTime PrevLoginTime { get; set; }

        /// <summary>
        /// When the player's client last called the server signed in.
        /// </summary>
        public DateTime LastCallTime { get; set; }
        public int Level { get; set; } = 1;
        public int Xp { get; set; }
        public int UpgradePoints { get; set; }
        public int SkinId { get; set; }
        public double Rating { get; set; }
        public bool TutorialCompleted { get; set; }
        public Wallet Wallet { get; } = new Wallet();

        /// <summary>
        /// Researched upgrades: design id to level.
        /// </summary>
        public Dictionary<int, int> Upgrades { get; } = new Dictionary<int, int>();

        public List<OwnedOutfit> Outfits { get; } = new List<OwnedOutfit>();

        /// <summary>
        /// Held materials: design id to amount.
        /// </summary>
        public Dictionary<int, int> Materials { get; } = new Dictionary<int, int>();

        /// <summary>
        /// Perks: id to level.
        /// </summary>
        public Dictionary<int, int> Perks { get; } = new Dictionary<int, int>();
    }

    public sealed class Accounts
    {
        private readonly Dictionary<string, Account> _byId = new Dictionary<string, Account>();
        private readonly Dictionary<string, Account> _byToken = new Dictionary<string, Account>();

        public IEnumerable<Account> All => _byId.Values;

        public Account Register(Design.Model.DesignSnapshot snapshot, string referralTag)
        {
            var number = _byId.Count + 1;
            var initial = snapshot.CharacterInitialSettings ?? new Design.Model.Entity.Settings.CharacterInitialSettings();
            var account = new Account
            {
                Id = Guid.NewGuid().ToString("N"),
                Secret = RandomHex(16),
                CharacterId = Guid.NewGuid().ToString("N"),
                Name = "Player" + (1000 + number),
                Tag = number.ToString("D4"),
                ReferralTag = referralTag,
                RegistrationDate = DateTime.UtcNow,
                UpgradePoints = initial.UpgradePoints,
                SkinId = initial.SkinId ?? 0,
                Rating = initial.DefaultRating
            };
            account.Wallet.Soft = initial.Soft;
            account.Wallet.Hard = initial.Hard;
            account.Wallet.Tokens = initial.Tokens;
            foreach (var material in initial.Materials.Where(m => m.MaterialId.HasValue))
            {
                account.Materials[material.MaterialId.Value] = material.Amount;
            }

            _byId[account.Id] = account;
            return account;
        }

        public Account Find(string accountId)
        {
            Account account;
            return accountId != null && _byId.TryGetValue(accountId, out account) ? account : null;
        }

        public Account ByToken(string token)
        {
            Account account;
            return _byToken.TryGetValue(token, out account) ? account : null;
        }

        /// <summary>
        /// Starts a session: a new token replaces the account's last one.
        /// </summary>
        public string SignIn(Account account)
        {
            if (account.Token != null)
            {
                _byToken.Remove(account.Token);
            }

            account.Token = RandomHex(24);
            _byToken[account.Token] = account;
            return account.Token;
        }

        private static string RandomHex(int bytes)
        {
            var data = new byte[bytes];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(data);
            }

            return BitConverter.ToString(data).Replace("-", string.Empty).ToLowerInvariant();
        }
    }
}
