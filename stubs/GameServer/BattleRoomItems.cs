// Stand-in for the game's server: the items of a battle room. A loot box of materials lies in the scene beside
// the weapons and rounds; a killed player's weapons and rounds fall in a death box where the player died. A box
// opens for whoever asks; items are picked up from the scene or an open box into what the player carries, as far
// as it has room (two weapon slots, unless the pickup names a weapon to drop there; each ammo's inventory limit;
// the stack limits of kits and accessories; the backpack's slots for materials), and everyone is told what was
// picked up and what fell to the ground instead.
using System;
using System.Collections.Generic;
using System.Linq;
using Torderia.Messaging;
using Torderia.Messaging.Protocol;
using Torderia.Messaging.Protocol.Dto.Enums;
using Torderia.Messaging.Protocol.Dto.Simple;
using Dto = Torderia.Messaging.Protocol.Dto;

namespace GameServer
{
    public sealed partial class BattleRoom
    {
        private const int LootBoxMaterials = 5;

        /// <summary>
        /// The kits, accessories, materials and backpack each player carries, by player runtime id.
        /// </summary>
        private readonly Dictionary<int, Dto.SceneObjects> _carried = new Dictionary<int, Dto.SceneObjects>();

        /// <summary>
        /// A closed loot box with materials, one after another of the design's.
        /// </summary>
        private void AddLootBox(int index)
        {
            var box = Add(_objects.Boxes);
            Place(box, index);
            box.Type = BoxType.Loot;
            var materials = _battles.Snapshot.Materials;
            for (var i = 0; i < LootBoxMaterials && materials.Count > 0; i++)
            {
                var resource = Add(box.Resources);
                resource.RuntimeId = _nextRuntimeId++;
                resource.Transform = box.Transform;
                resource.DesignId = materials[i % materials.Count].Id;
                resource.Type = ResourceType.Material;
            }
        }

        /// <summary>
        /// The killed player's weapons and rounds fall in a closed death box where the player died.
        /// </summary>
        private void Drop(BattlePlayer victim, Dto.SceneObjects dropped)
        {
            var box = Add(_objects.Boxes);
            box.RuntimeId = _nextRuntimeId++;
            box.Transform = new Transform(victim.Position);
            box.Type = BoxType.Death;
            foreach (var weapon in victim.Weapons)
            {
                var dto = Add(box.Weapons);
                dto.RuntimeId = weapon.RuntimeId;
                dto.Transform = box.Transform;
                dto.DesignId = weapon.Design.Id;
                dto.ChargedAmmo = weapon.ChargedAmmo;
            }

            foreach (var ammo in victim.Ammo.Where(a => a.Value > 0))
            {
                var dto = Add(box.Ammos);
                dto.RuntimeId = _nextRuntimeId++;
                dto.Transform = box.Transform;
                dto.DesignId = ammo.Key;
                dto.Count = ammo.Value;
            }

            victim.Weapons.Clear();
            victim.Ammo.Clear();
            dropped.RuntimeId = _objects.RuntimeId;
            Copy(box, Add(dropped.Boxes));
        }

        private void OpenBox(BattlePlayer player, OpenBox request)
        {
            var box = _objects.Boxes.FirstOrDefault(b => b.RuntimeId == request.RuntimeId);
            if (box == null || box.Opened)
            {
                ValidationError(player.Peer, box == null ? "No box " + request.RuntimeId : "The box " + request.RuntimeId + " is open");
                return;
            }

            box.Opened = true;
            var sync = New<OpenBoxSync>();
            sync.PlayerId = player.RuntimeId;
            sync.RuntimeId = box.RuntimeId;
            Broadcast(sync);
        }

        private void Pickup(BattlePlayer player, PickupItem request)
        {
            var container = request.ContainerId == _objects.RuntimeId ? _objects
                : (Dto.Container) _objects.Boxes.FirstOrDefault(b => b.RuntimeId == request.ContainerId && b.Opened);
            if (container == null)
            {
                ValidationError(player.Peer, "No open container " + request.ContainerId);
                return;
            }

            var sync = New<PickupItemSync>();
            sync.PlayerId = player.RuntimeId;
            sync.PickedObjects.RuntimeId = container.RuntimeId;
            sync.DroppedObjects.RuntimeId = _objects.RuntimeId;
            var error = Take(player, container, request, sync.PickedObjects, sync.DroppedObjects);
            if (error != null)
            {
                _battles.Pool.Recycle(sync);
                ValidationError(player.Peer, error);
                return;
            }

            // What fell out lies in the scene, where the player stands.
            var where = new Transform(player.Position);
            foreach (var weapon in sync.DroppedObjects.Weapons)
            {
                weapon.Transform = where;
                Copy(weapon, Add(_objects.Weapons));
            }

            foreach (var backpack in sync.DroppedObjects.Backpacks)
            {
                backpack.Transform = where;
                Copy(backpack, Add(_objects.Backpacks));
            }

            Broadcast(sync);
        }

        /// <summary>
        /// Moves the requested items of one type from the container to the player, or tells why they don't fit.
        /// </summary>
        private string Take(BattlePlayer player, Dto.Container container, PickupItem request, Dto.SceneObjects picked, Dto.SceneObjects dropped)
        {
            Dto.SceneObjects carried;
            if (!_carried.TryGetValue(player.RuntimeId, out carried))
            {
                carried = _carried[player.RuntimeId] = new Dto.SceneObjects();
            }

            var rules = _battles.Snapshot.BattleRulesSettings;
            Func<Dto.Base.GameObject, bool> requested = item => request.RuntimeIds.Contains(item.RuntimeId);
            switch (request.RuntimeType)
            {
                case PickupType.Weapon:
                    var weapons = container.Weapons.Where(item => requested(item)).ToList();
                    var swapped = player.Weapons.FirstOrDefault(w => w.RuntimeId == request.SwapRuntimeId);
                    if (weapons.Count != 1 || player.Weapons.Count >= 2 && swapped == null)
                    {
                        return weapons.Count != 1 ? "Pick up one weapon at a time" : "No free weapon slot";
                    }

                    if (swapped != null)
                    {
                        var drop = Add(dropped.Weapons);
                        drop.RuntimeId = swapped.RuntimeId;
                        drop.DesignId = swapped.Design.Id;
                        drop.ChargedAmmo = swapped.ChargedAmmo;
                        player.Weapons[player.Weapons.IndexOf(swapped)] = New(weapons[0]);
                    }
                    else
                    {
                        player.Weapons.Add(New(weapons[0]));
                    }

                    Move(container.Weapons, requested, picked.Weapons);
                    return null;
                case PickupType.Ammo:
                    foreach (var ammo in container.Ammos.Where(item => requested(item)))
                    {
                        var limit = _battles.Snapshot.Ammos.FirstOrDefault(a => a.Id == ammo.DesignId)?.InventoryLimit ?? 0;
                        int have;
                        player.Ammo.TryGetValue(ammo.DesignId, out have);
                        if (have + ammo.Count > limit)
                        {
                            return "No room for " + ammo.Count + " rounds";
                        }

                        player.Ammo[ammo.DesignId] = have + ammo.Count;
                    }

                    Move(container.Ammos, requested, picked.Ammos);
                    return null;
                case PickupType.Kit:
                    foreach (var kit in container.Kits.Where(item => requested(item)))
                    {
                        if (carried.Kits.Count(k => k.Type == kit.Type) >= rules.KitStackLimit)
                        {
                            return "No room for the kit";
                        }

                        Copy(kit, Add(carried.Kits));
                    }

                    Move(container.Kits, requested, picked.Kits);
                    return null;
                case PickupType.Accessory:
                    var accessories = container.Accessories.Where(item => requested(item)).ToList();
                    if (carried.Accessories.Length + accessories.Count > rules.AccessoryStackLimit)
                    {
                        return "No room for the accessory";
                    }

                    accessories.ForEach(accessory => Copy(accessory, Add(carried.Accessories)));
                    Move(container.Accessories, requested, picked.Accessories);
                    return null;
                case PickupType.Resource:
                    var resources = container.Resources.Where(item => requested(item)).ToList();
                    var backpackId = carried.Backpacks.Select(b => b.DesignId).DefaultIfEmpty(rules.DefaultBackpackId ?? 0).First();
                    var slots = _battles.Snapshot.Backpacks.FirstOrDefault(b => b.Id == backpackId)?.Slots ?? 0;
                    if (carried.Resources.Length + resources.Count > slots)
                    {
                        return "No room in the backpack";
                    }

                    resources.ForEach(resource => Copy(resource, Add(carried.Resources)));
                    Move(container.Resources, requested, picked.Resources);
                    return null;
                case PickupType.Backpack:
                    Move(carried.Backpacks, backpack => true, dropped.Backpacks);
                    Move(container.Backpacks, requested, carried.Backpacks);
                    carried.Backpacks.ToList().ForEach(backpack => Copy(backpack, Add(picked.Backpacks)));
                    return null;
                default:
                    return "Nothing to pick up of " + request.RuntimeType;
            }
        }

        private BattleWeapon New(Dto.Weapon weapon)
        {
            return new BattleWeapon
            {
                RuntimeId = weapon.RuntimeId,
                Design = _battles.Snapshot.Weapons.First(w => w.Id == weapon.DesignId),
                ChargedAmmo = weapon.ChargedAmmo
            };
        }

        /// <summary>
        /// Moves the matching items from one collection to the end of another.
        /// </summary>
        private static void Move<T>(NetCollection<T> from, Func<Dto.Base.GameObject, bool> match, NetCollection<T> to)
            where T : Dto.Base.GameObject, new()
        {
            var items = from.Select(item =>
            {
                var copy = new T();
                Copy(item, copy);
                return copy;
            }).ToList();
            from.Clear();
            foreach (var item in items)
            {
                Copy(item, Add(match(item) ? to : from));
            }
        }
    }
}
