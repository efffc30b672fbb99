/*
 * Central player-profile state for the lobby. Account, character and Secret values are restored
 * from PlayerPrefs on construction and written back on change. Progress, cosmetics, mail and
 * currency fields start empty or at defaults and are filled by other code. Most values are
 * reactive so views can follow them.
 */
using System.Collections.Generic;
using NORLAVEX.Lobby.Mailbox.Domain;
using NORLAVEX.Lobby.Rest.Api.Model;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Lobby.Profile
{
	public class LobbyProfileModel : ILobbyProfileModel
	{
		private const string AccountIdKey = "AccountId";
		private const string CharacterIdKey = "CharacterId";
		private const string SecretKey = "Secret";

		public LobbyProfileModel()
		{
			// A missing key yields an empty string, so a first launch starts with empty AccountId,
			// CharacterId and Secret.
			AccountId = new ReactiveProperty<string>(PlayerPrefs.GetString(AccountIdKey, string.Empty));
			CharacterId = new ReactiveProperty<string>(PlayerPrefs.GetString(CharacterIdKey, string.Empty));
			Secret = new ReactiveProperty<string>(PlayerPrefs.GetString(SecretKey, string.Empty));
			FacebookId = new ReactiveProperty<string>(PlayerPrefs.GetString(SecretKey, string.Empty));
			Xp = new ReactiveProperty<int>();
			UpgradePoints = new ReactiveProperty<int>();
			Level = new ReactiveProperty<int>();
			Name = new ReactiveProperty<string>();
			Tag = new ReactiveProperty<string>();
			SkinId = new ReactiveProperty<int>();
			Perks = new ReactiveCollection<IPerkModel>();
			Outfits = new ReactiveCollection<IOutfitModel>();
			Upgrades = new ReactiveCollection<CharacterUpgrade>();
			// Starts at -1 rather than 0, so a real count of zero, once set, can be told apart
			// from the initial value.
			NewMailsCount = new ReactiveProperty<int>(-1);
			ContainsNewAutoPopup = new ReactiveProperty<bool>();

			// Only these three properties are persisted, while Xp, Level, Name and the rest live
			// only in memory.
			AccountId.Subscribe(accountId => { PlayerPrefs.SetString(AccountIdKey, accountId); });
			CharacterId.Subscribe(characterId => { PlayerPrefs.SetString(CharacterIdKey, characterId); });
			Secret.Subscribe(secret => { PlayerPrefs.SetString(SecretKey, secret); });
			
			// Materials is a plain List, so adding or removing entries raises no notification,
			// unlike the reactive collections.
			Materials = new List<Rest.Api.Model.Material>();
			OutfitsInProgress = new ReactiveCollection<OutfitInProgress>();
			Tokens = new ReactiveProperty<int>();
		}

		public ReactiveProperty<string> AccountId { get; }

		public ReactiveProperty<string> CharacterId { get; }

		public ReactiveProperty<string> Secret { get; }

		/// <summary>
		/// SessionId, TutorialCompleted and CountryCode are plain properties with no persistence
		/// and no change events.
		/// </summary>
		public string SessionId { set; get; }

		public bool TutorialCompleted { get; set; }

		public ReactiveProperty<string> FacebookId { get; }

		public string CountryCode { get; set; }
		
		public ReactiveProperty<int> Xp { get; }

		public ReactiveProperty<int> UpgradePoints { get; }

		public ReactiveProperty<int> Level { get; }

		public ReactiveProperty<string> Name { get; }

		public ReactiveProperty<string> Tag { get; }

		public ReactiveProperty<int> SkinId { get; }

		public ReactiveCollection<IPerkModel> Perks { get; }

		public ReactiveCollection<IOutfitModel> Outfits { get; }

		public ReactiveCollection<CharacterUpgrade> Upgrades { get; }

		public ReactiveProperty<int> NewMailsCount { get; }
		
		public ReactiveProperty<bool> ContainsNewAutoPopup { get; }

		public List<Rest.Api.Model.Material> Materials { get; }
		
		public ReactiveCollection<OutfitInProgress> OutfitsInProgress { get; }

		public ReactiveProperty<int> Tokens { get; }
		
		public LeaderboardItemModel LeaderboardItemModel { get; set; }
	}

	/// <summary>
	/// Immutable record of an outfit level and its end time, both fixed at construction.
	/// </summary>
	public class OutfitInProgress
	{
		public OutfitInProgress(int outfitLevelId, System.DateTime endStamp)
		{
			OutfitLevelId = outfitLevelId;
			EndStamp = endStamp;
		}


		public int OutfitLevelId { get; }
		
		public System.DateTime EndStamp { get; }
	}
}
