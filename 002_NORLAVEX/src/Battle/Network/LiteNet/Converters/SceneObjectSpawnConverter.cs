/*
 * Walks one server container depth-first and appends a model for each object to the caller's list,
 * handing every single conversion to SceneObjectConverter; the list is only added to, never
 * cleared.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.SceneObjects;
using Torderia.Messaging.Protocol.Dto;

namespace NORLAVEX.Battle.Network.LiteNet.Converters
{
    /// <summary>
    /// Flattens a server container tree into scene object models: each object names the runtime
    /// id of the container it lies in, and each box is followed by its own content.
    /// </summary>
    public class SceneObjectSpawnConverter
    {
        private readonly SceneObjectConverter _converter;

        public SceneObjectSpawnConverter(SceneObjectConverter converter)
        {
            _converter = converter;
        }

        public void Convert(Container container, List<SceneObjectModel> sceneObjects)
        {
            // Every direct child, boxes included, gets this container's runtime id as its
            // container id.
            var containerId = container.RuntimeId;
            foreach (var accessory in container.Accessories)
            {
                sceneObjects.Add(_converter.Convert(accessory, containerId));
            }
            foreach (var ammo in container.Ammos)
            {
                sceneObjects.Add(_converter.Convert(ammo, containerId));
            }
            foreach (var backpack in container.Backpacks)
            {
                sceneObjects.Add(_converter.Convert(backpack, containerId));
            }
            foreach (var booster in container.Boosters)
            {
                sceneObjects.Add(_converter.Convert(booster, containerId));
            }
            foreach (var kit in container.Kits)
            {
                sceneObjects.Add(_converter.Convert(kit, containerId));
            }
            foreach (var resource in container.Resources)
            {
                sceneObjects.Add(_converter.Convert(resource, containerId));
            }
            foreach (var weapon in container.Weapons)
            {
                sceneObjects.Add(_converter.Convert(weapon, containerId));
            }
            // Boxes come after all loose kinds, so a container's part of the list reads
            // accessories, ammo, backpacks, boosters, kits, resources, weapons, then boxes.
            foreach (var box in container.Boxes)
            {
                sceneObjects.Add(_converter.Convert(box, containerId));
                // Recursing with the box as the container puts its content right after it, tagged
                // with the box's runtime id; e.g. container 5 holding ammo and box 9 with a kit
                // yields Ammo(5), Box(5), Kit(9).
                Convert(box, sceneObjects);
            }
        }
    }
}
