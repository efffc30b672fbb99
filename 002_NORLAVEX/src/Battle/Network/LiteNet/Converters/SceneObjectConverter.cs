using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.SceneObjects.Domain;
using Torderia.Messaging.Protocol.Dto;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Converters
{
    /// <summary>
    /// Turns one scene object of the server into its model, placed in the container with the given
    /// runtime id.
    /// </summary>
    public class SceneObjectConverter
    {
        public SceneObjectModel Convert(Accessory accessory, int containerId)
        {
            return new AccessoryModel(accessory, containerId);
        }

        public SceneObjectModel Convert(Ammo ammo, int containerId)
        {
            return new AmmoModel(ammo, containerId);
        }

        public SceneObjectModel Convert(Backpack backpack, int containerId)
        {
            return new BackpackModel(backpack, containerId);
        }

        public SceneObjectModel Convert(Booster booster, int containerId)
        {
            return new BoosterModel(booster, containerId);
        }

        /// <summary>
        /// Only the box itself; its content is converted by the caller.
        /// </summary>
        public SceneObjectModel Convert(Box box, int containerId)
        {
            var position = new Vector3(box.Transform.Position.X, 0, box.Transform.Position.Y);
            return new BoxModel(box.RuntimeId, position, box.Type, box.Opened, containerId);
        }

        public SceneObjectModel Convert(Kit kit, int containerId)
        {
            return new KitModel(kit, containerId);
        }

        public SceneObjectModel Convert(Resource resource, int containerId)
        {
            return new MaterialModel(resource, containerId);
        }

        public SceneObjectModel Convert(Torderia.Messaging.Protocol.Dto.Weapon weapon, int containerId)
        {
            return new WeaponModel(weapon, containerId);
        }
    }
}
