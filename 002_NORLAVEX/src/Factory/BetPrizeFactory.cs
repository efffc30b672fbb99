/*
 * Clones the material bet prize prefab under a given parent and initialises it with the material
 * model and the injected icon factory before returning it.
 */
using NORLAVEX.Battle.Betting;
using NORLAVEX.Lobby.Screens.Workshop.Materials;
using UnityEngine;

namespace NORLAVEX.Factory
{
    public class BetPrizeFactory : BaseFactory
    {
        private const string MaterialBetPrizeItemPath = "Prefabs/Battle/MaterialBetPrizeItem";

        [Zenject.Inject] private readonly IIconFactory _iconFactory;

        public MaterialPrizeItem CreateMaterialPrizeItem(MaterialItemModel material, Transform parent)
        {
            var item = Instantiate<MaterialPrizeItem>(MaterialBetPrizeItemPath, parent);
            item.Init(material, _iconFactory);
            return item;
        }
    }
}
