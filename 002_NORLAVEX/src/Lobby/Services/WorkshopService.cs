  /*
   * Joins the player's profile outfits with the design snapshot to build workshop rows and to find
   * which outfit is worn in a category. GetWorkshopItems walks the design outfits in order and
   * pairs each owned one with its next-level blueprint, or with the current-level blueprint when
   * none is higher. The three GetDressed methods share one scan of the profile. The first dressed
   * outfit whose design category matches decides the answer, and null is returned when none
   * matches.
   */
  using System.Collections.Generic;
  using System.Linq;
  using Design.Model.Entity;
  using Design.Model.Enums;
  using JetBrains.Annotations;
  using NORLAVEX.DesignModel;
  using NORLAVEX.Lobby.Profile;
  using NORLAVEX.Lobby.Screens.Character.Outfit;
  using NORLAVEX.Lobby.Screens.Workshop;
  using UniRx;
  using Zenject;
  namespace NORLAVEX.Lobby.Services
  {
    public class WorkshopService
    {
      [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
      [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;

      /// <summary>
      /// Only the first in-progress outfit is exposed; an empty list gives null.
      /// </summary>
      public OutfitInProgress OutfitInProgress =>
        _lobbyProfileModel.OutfitsInProgress.Count > 0 ? _lobbyProfileModel.OutfitsInProgress[0] : null;
      public List<WorkshopItemModel> GetWorkshopItems()
      {
        var result = new List<WorkshopItemModel>();
        var playerOutfits = _lobbyProfileModel.Outfits;
        // One row is produced per design outfit, in design order, whether or not the player owns
        // it.
        for (var i = 0; i < _designSnapshot.Outfits.Count; i ++)
        {
          var playerOutfit = playerOutfits.FirstOrDefault(o => o.Id == _designSnapshot.Outfits[i].Id);
          if (playerOutfit != null)
          {
            // Takes the first blueprint in list order whose level exceeds the owned level; with
            // owned level 2 and blueprints for levels 1, 2 and 3, that is level 3.
            var bl = _designSnapshot.Blueprints.FirstOrDefault(b => b.OutfitLevel.OutfitId == playerOutfit.Id && b.OutfitLevel.Level > playerOutfit.Level);
            var unlocked = false;
            // When no higher blueprint exists, the row is flagged unlocked and falls back to a
            // blueprint at or above the owned level, which can still be null.
            if (bl == null)
            {
              unlocked = true;
              bl = _designSnapshot.Blueprints.FirstOrDefault(b =>
              b.OutfitLevel.OutfitId == playerOutfit.Id && b.OutfitLevel.Level >= playerOutfit.Level);
            }
            // UpgradeInfluences come from the design level equal to the owned level and are null
            // if that level has no entry.
            result.Add(new WorkshopItemModel(bl, new OutfitItemModel(playerOutfit.Id, playerOutfit.Level,
              playerOutfit.Dressed, _designSnapshot.Outfits[i].Category,
              _designSnapshot.Outfits[i].DesignName, _designSnapshot.Outfits[i].DesignNotes,
              _designSnapshot.Outfits[i].AssetName,
              _designSnapshot.Outfits[i].Levels.FirstOrDefault(lvl => lvl.Level == playerOutfit.Level)
                ?.UpgradeInfluences), unlocked, playerOutfit.Level));
          }
          else
          {
            // An unowned outfit gets its level-1 blueprint, no outfit model, an unlocked flag of
            // false and level 0.
            result.Add(new WorkshopItemModel(
              _designSnapshot.Blueprints.FirstOrDefault(b =>
                b.OutfitLevel.OutfitId == _designSnapshot.Outfits[i].Id && b.OutfitLevel.Level == 1), null, false, 0));
          }
        }
        return result;
      }
      
      
      public List<UpgradeInfluence> GetDressedUpgrades(OutfitCategory category)
      {
        // Returns on the first dressed match, so if two dressed outfits share a category, the
        // earlier profile entry wins; a dressed id missing from the design data is skipped.
        for (var j = 0; j < _lobbyProfileModel.Outfits.Count; j++)
        {
          var playerOutfit = _lobbyProfileModel.Outfits[j];
          if (playerOutfit.Dressed)
          {
            var outfit = _designSnapshot.Outfits.FirstOrDefault(o => o.Id == playerOutfit.Id);
            if (outfit != null && outfit.Category == category)
            {
              var item =  outfit.Levels.FirstOrDefault(lvl => lvl.Level == playerOutfit.Level);
              // A matching outfit whose owned level has no design entry yields null here without
              // checking later profile entries.
              return item?.UpgradeInfluences;
            }
          }
        }
        return null;
      }
      
      /// <summary>
      /// Uses the same scan as GetDressedUpgrades but returns the Outfit of the owned level.
      /// </summary>
      public Outfit GetDressedOutfit(OutfitCategory category)
      {
        for (var j = 0; j < _lobbyProfileModel.Outfits.Count; j++)
        {
          var playerOutfit = _lobbyProfileModel.Outfits[j];
          if (playerOutfit.Dressed)
          {
            var outfit = _designSnapshot.Outfits.FirstOrDefault(o => o.Id == playerOutfit.Id);
            if (outfit != null && outfit.Category == category)
            {
              var item =  outfit.Levels.FirstOrDefault(o => o.Level == playerOutfit.Level);
              return item?.Outfit;
            }
          }
        }
        return null;
      }

      public OutfitItemModel GetDressedOutfitModel(OutfitCategory category)
      {
        for (var j = 0; j < _lobbyProfileModel.Outfits.Count; j++)
        {
          var playerOutfit = _lobbyProfileModel.Outfits[j];
          if (playerOutfit.Dressed)
          {
            var outfit = _designSnapshot.Outfits.FirstOrDefault(o => o.Id == playerOutfit.Id);
            if (outfit != null && outfit.Category == category)
            {
              // A missing level entry leaves the names null; the model still gives the caller the
              // worn outfit's id.
              var item =  outfit.Levels.FirstOrDefault(o => o.Level == playerOutfit.Level)?.Outfit;
              // Unlike the rows from GetWorkshopItems, this model carries no upgrade influences
              // and takes its category from the argument.
              return new OutfitItemModel(playerOutfit.Id,  playerOutfit.Level, playerOutfit.Dressed, category,
                item?.DesignName, item?.DesignNotes, item?.AssetName, null);
            }
          }
        }
        return null;
      }
      
    }
  }
