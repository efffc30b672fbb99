// Stand-in for the game's server: the workshop. Crafting outfits from blueprints (timed, instant, bought outright,
// completed once due or forced early for a price), combining materials, and dressing outfits. Prices are taken off
// the wallet the account keeps; the materials a craft or combine lacks are bought with it at their convert price.
// The crafts under way are the market's (RoutesMarket), as the lobby reads them there.
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Complex;
using Design.Model.Entity;
using Design.Model.Enums;

namespace GameServer
{
    public static partial class RoutesMarket
    {
        private sealed class BlueprintRequest
        {
            public int BlueprintId { get; set; }
        }

        /// <summary>
        /// One craft at a time: the blueprint's ingredients and general price are paid now, the outfit is
        /// given when the craft time is up.
        /// </summary>
        [Route("POST", "craft/begin")]
        private static object BeginCraft(Request request)
        {
            var account = request.RequireAccount();
            var blueprint = CraftBlueprint(request, account);
            var state = State(account);
            if (state.Crafts.Count > 0)
            {
                throw new HttpError(400, 0, "A craft is already under way");
            }

            RoutesWorkshop.Pay(request, account, blueprint.GeneralCraftPrice, blueprint.Ingredients.Select(i => new KeyValuePair<int?, int>(i.MaterialId, i.Amount)));
            var end = DateTime.UtcNow + blueprint.CraftTime;
            state.Crafts[blueprint.OutfitLevelId ?? 0] = end;
            return new {EndStamp = end};
        }

        [Route("POST", "craft/instant")]
        private static object InstantCraft(Request request)
        {
            var account = request.RequireAccount();
            var blueprint = CraftBlueprint(request, account);
            RoutesWorkshop.Pay(request, account, blueprint.InstantCraftPrice, blueprint.Ingredients.Select(i => new KeyValuePair<int?, int>(i.MaterialId, i.Amount)));
            return new {Outfit = RoutesWorkshop.GiveOutfit(request, account, blueprint.OutfitLevel)};
        }

        /// <summary>
        /// A blueprint without ingredients is bought outright for its instant price.
        /// </summary>
        [Route("POST", "craft/buy")]
        private static object BuyCraft(Request request)
        {
            var account = request.RequireAccount();
            var blueprint = CraftBlueprint(request, account);
            if (blueprint.Ingredients.Count > 0)
            {
                throw new HttpError(400, 0, "Blueprint " + blueprint.Id + " is crafted, not bought");
            }

            RoutesWorkshop.Pay(request, account, blueprint.InstantCraftPrice, Enumerable.Empty<KeyValuePair<int?, int>>());
            return new {Outfit = RoutesWorkshop.GiveOutfit(request, account, blueprint.OutfitLevel)};
        }

        [Route("POST", "craft/complete")]
        private static object CompleteCraft(Request request)
        {
            var account = request.RequireAccount();
            var state = State(account);
            var due = state.Crafts.Where(c => c.Value <= DateTime.UtcNow).Select(c => (int?) c.Key).FirstOrDefault();
            if (due == null)
            {
                throw new HttpError(400, 0, "No craft is due");
            }

            state.Crafts.Remove(due.Value);
            return new {Outfit = RoutesWorkshop.GiveOutfit(request, account, OutfitLevel(request, due.Value))};
        }

        /// <summary>
        /// Finishes the craft under way at once for the force price times the share of its time left,
        /// rounded up.
        /// </summary>
        [Route("POST", "craft/force")]
        private static object ForceCraft(Request request)
        {
            var account = request.RequireAccount();
            var state = State(account);
            if (state.Crafts.Count == 0)
            {
                throw new HttpError(400, 0, "No craft is under way");
            }

            var craft = state.Crafts.First();
            var blueprint = request.Server.Snapshot.Blueprints.First(b => b.OutfitLevelId == craft.Key);
            var left = Math.Max(0, (craft.Value - DateTime.UtcNow).TotalMilliseconds / blueprint.CraftTime.TotalMilliseconds);
            var price = new Price {Currency = blueprint.ForceCraftPrice.Currency, Amount = (int) Math.Ceiling(blueprint.ForceCraftPrice.Amount * left)};
            RoutesWorkshop.Pay(request, account, price, Enumerable.Empty<KeyValuePair<int?, int>>());
            state.Crafts.Remove(craft.Key);
            return new {Outfit = RoutesWorkshop.GiveOutfit(request, account, blueprint.OutfitLevel)};
        }

        private static Blueprint CraftBlueprint(Request request, Account account)
        {
            var id = request.Json<BlueprintRequest>().BlueprintId;
            var blueprint = request.Server.Snapshot.Blueprints.FirstOrDefault(b => b.Id == id);
            if (blueprint?.OutfitLevel == null)
            {
                throw new HttpError(400, 0, "No blueprint " + id);
            }

            if (account.Level < blueprint.MinPlayerLevel)
            {
                throw new HttpError(400, 0, "Blueprint " + id + " opens at level " + blueprint.MinPlayerLevel);
            }

            return blueprint;
        }

        private static OutfitLevel OutfitLevel(Request request, int outfitLevelId)
        {
            return request.Server.Snapshot.Outfits.SelectMany(o => o.Levels).First(l => l.Id == outfitLevelId);
        }
    }

    public static class RoutesWorkshop
    {
        private sealed class CombineRequest
        {
            public int MaterialId { get; set; }
            public bool PremiumCombine { get; set; }
        }

        private sealed class OutfitRequest
        {
            public int OutfitId { get; set; }
        }

        /// <summary>
        /// Makes a material's general or premium amount from the materials its recipe takes, for the general
        /// or premium price; it must fit under the material's stack limit. The reply holds the amount made.
        /// </summary>
        [Route("POST", "material/combine")]
        private static object Combine(Request request)
        {
            var account = request.RequireAccount();
            var body = request.Json<CombineRequest>();
            var material = request.Server.Snapshot.Materials.FirstOrDefault(m => m.Id == body.MaterialId);
            if (material == null)
            {
                throw new HttpError(400, 0, "No material " + body.MaterialId);
            }

            var amount = body.PremiumCombine ? material.PremiumCombineAmount : material.GeneralCombineAmount;
            int held;
            account.Materials.TryGetValue(material.Id, out held);
            if (held + amount > material.StackLimit)
            {
                throw new HttpError(400, 0, "No room for " + amount + " more of material " + material.Id);
            }

            Pay(request, account, body.PremiumCombine ? material.PremiumCombinePrice : material.GeneralCombinePrice,
                material.RequiredMaterials.Select(r => new KeyValuePair<int?, int>(r.RequiredMaterialId, r.Amount)));
            account.Materials.TryGetValue(material.Id, out held);
            account.Materials[material.Id] = held + amount;
            return new {CombinedMaterial = new {material.Id, Amount = amount}};
        }

        /// <summary>
        /// Puts an owned outfit on, taking off the one worn in its category.
        /// </summary>
        [Route("POST", "outfit/dress")]
        private static object Dress(Request request)
        {
            var account = request.RequireAccount();
            var outfit = Owned(request, account);
            var category = Category(request, outfit.Id);
            foreach (var worn in account.Outfits.Where(o => o.Dressed && Category(request, o.Id) == category))
            {
                worn.Dressed = false;
            }

            outfit.Dressed = true;
            return null;
        }

        [Route("POST", "outfit/undress")]
        private static object Undress(Request request)
        {
            Owned(request, request.RequireAccount()).Dressed = false;
            return null;
        }

        /// <summary>
        /// Takes the price and the given materials (id, amount); what the account lacks of a material is
        /// bought at its convert price. Nothing is taken unless the wallet pays it all.
        /// </summary>
        internal static void Pay(Request request, Account account, Price price, IEnumerable<KeyValuePair<int?, int>> materials)
        {
            var materialList = materials.Where(m => m.Key.HasValue).ToList();
            var cost = new Dictionary<Currency, int> {{Currency.Soft, 0}, {Currency.Hard, 0}};
            cost[price.Currency] += price.Amount;
            foreach (var material in materialList)
            {
                int held;
                account.Materials.TryGetValue(material.Key.Value, out held);
                if (held < material.Value)
                {
                    var convert = request.Server.Snapshot.Materials.First(m => m.Id == material.Key.Value).ConvertPrice;
                    cost[convert.Currency] += (material.Value - held) * convert.Amount;
                }
            }

            if (account.Wallet.Soft < cost[Currency.Soft] || account.Wallet.Hard < cost[Currency.Hard])
            {
                throw new HttpError(400, 0, "Not enough money");
            }

            account.Wallet.Soft -= cost[Currency.Soft];
            account.Wallet.Hard -= cost[Currency.Hard];
            foreach (var material in materialList)
            {
                int held;
                account.Materials.TryGetValue(material.Key.Value, out held);
                if (held - material.Value > 0)
                {
                    account.Materials[material.Key.Value] = held - material.Value;
                }
                else
                {
                    account.Materials.Remove(material.Key.Value);
                }
            }
        }

        /// <summary>
        /// The outfit of the level joins the account, or an owned one rises to the level.
        /// </summary>
        internal static object GiveOutfit(Request request, Account account, OutfitLevel level)
        {
            var outfit = account.Outfits.FirstOrDefault(o => o.Id == level.OutfitId);
            if (outfit == null)
            {
                account.Outfits.Add(outfit = new OwnedOutfit {Id = level.OutfitId});
            }

            outfit.Level = Math.Max(outfit.Level, level.Level);
            var setId = request.Server.Snapshot.Outfits.Where(o => o.Id == outfit.Id).Select(o => o.SetId ?? -1).FirstOrDefault();
            return new {outfit.Id, outfit.Level, SetId = setId, outfit.Dressed};
        }

        private static OwnedOutfit Owned(Request request, Account account)
        {
            var id = request.Json<OutfitRequest>().OutfitId;
            var outfit = account.Outfits.FirstOrDefault(o => o.Id == id);
            if (outfit == null)
            {
                throw new HttpError(400, 0, "Outfit " + id + " is not owned");
            }

            return outfit;
        }

        private static OutfitCategory? Category(Request request, int outfitId)
        {
            return request.Server.Snapshot.Outfits.FirstOrDefault(o => o.Id == outfitId)?.Category;
        }
    }
}
