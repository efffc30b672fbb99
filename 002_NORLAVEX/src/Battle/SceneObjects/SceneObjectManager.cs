/*
 * Turns server sync messages into scene objects: spawn and pickup messages go through Spawn and
 * Remove, which keep _containers as the list of items lying in the scene, while items inside a box
 * live in that box's Content list. Initialize must run before any message is handled, since it
 * subscribes the handlers. A box has to be spawned before items addressed to it arrive; otherwise
 * those items are placed in the scene as ordinary objects.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Enums;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Battle.Signals;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using SmartLocalization;
using Torderia.Messaging.Protocol.Dto.Enums;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.SceneObjects
{
    /// <summary>
    /// Keeps a scene object for every item the server spawns, named after what it is, announces
    /// each with SpawnSceneObjectSignal, and takes picked-up items away (PickupSceneObjectSignal)
    /// while spawning the items a pickup dropped. An item in a box lies in the box's content rather
    /// than in the scene; a box opens when the server says so. A lying weapon shows its weapon
    /// visual; every item has a trigger the local unit's scanner can touch.
    /// </summary>
    public class SceneObjectManager : ISceneObjectManager, IInitializable, System.IDisposable
    {
        [Inject]
        private IMessageSubscriber _messageSubscriber;

        [Inject]
        private SignalBus _signalBus;

        [Inject]
        private IWeaponFactory _weaponFactory;

        [Inject]
        private IDesignSnapshot _designSnapshot;

        /// <summary>
        /// Holds scene-level containers only, boxes included; an item inside a box never gets a
        /// container and is kept in the box's Content instead.
        /// </summary>
        private readonly List<SceneObjectContainer> _containers = new List<SceneObjectContainer>();

        /// <summary>
        /// Stays -1 until OnInitSceneRuntimeId stores the id from the server; nothing in this class
        /// reads it, because placement goes by box lookup alone.
        /// </summary>
        public int SceneContainerId { get; private set; } = -1;

        public void Initialize()
        {
            _messageSubscriber.Subscribe<InitSceneRuntimeIdSync>(OnInitSceneRuntimeId);
            _messageSubscriber.Subscribe<SceneObjectSpawnSync>(OnSceneObjectSpawn);
            _messageSubscriber.Subscribe<PickupItemSync>(OnPickupItem);
            _messageSubscriber.Subscribe<OpenBoxSync>(OnOpenBox);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<InitSceneRuntimeIdSync>(OnInitSceneRuntimeId);
            _messageSubscriber.Unsubscribe<SceneObjectSpawnSync>(OnSceneObjectSpawn);
            _messageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);
            _messageSubscriber.Unsubscribe<OpenBoxSync>(OnOpenBox);
            // Only the list is cleared; the GameObjects of spawned items are not destroyed here.
            _containers.Clear();
        }

        /// <summary>
        /// The item's design name as the player reads it; a box is named by its kind.
        /// </summary>
        public string GetName(ISceneObjectModel model)
        {
            // Read only in the default branch, where a box of an unlisted pickup type is named
            // through the localization key "Battle.Box." plus its Type.
            var box = model as BoxModel;
            LocalizedEntity entity;
            switch (model.RuntimeType)
            {
                case PickupType.Weapon:
                    entity = _designSnapshot.Weapons.Find(d => d.Id == model.DesignId);
                    break;
                case PickupType.Ammo:
                    entity = _designSnapshot.Ammos.Find(d => d.Id == model.DesignId);
                    break;
                case PickupType.Backpack:
                    entity = _designSnapshot.Backpacks.Find(d => d.Id == model.DesignId);
                    break;
                case PickupType.Booster:
                    entity = _designSnapshot.Boosters.Find(d => d.Id == model.DesignId);
                    break;
                case PickupType.Accessory:
                    entity = _designSnapshot.AccessoryObjects.Find(d => d.Id == model.DesignId);
                    break;
                case PickupType.Resource:
                    entity = _designSnapshot.Materials.Find(d => d.Id == model.DesignId);
                    break;
                case PickupType.Kit:
                    // Assumes every Kit pickup is a KitModel, so the cast fails for any other
                    // model. Medical kits are looked up in MedicalKits and every other kit type in
                    // SteamKits.
                    entity = ((KitModel) model).Type == KitType.Medical
                        ? (LocalizedEntity) _designSnapshot.MedicalKits.Find(d => d.Id == model.DesignId)
                        : _designSnapshot.SteamKits.Find(d => d.Id == model.DesignId);
                    break;
                default:
                    return box != null ? LanguageManager.Instance.GetTextValue("Battle.Box." + box.Type) : model.RuntimeType.ToString();
            }

            // A design id missing from the snapshot falls back to the enum name, e.g. "Weapon",
            // instead of a localized name.
            return entity == null ? model.RuntimeType.ToString() : LanguageManager.Instance.GetTextValue(entity.GetLocalizationField(LocalizationField.Name));
        }

        private void OnInitSceneRuntimeId(InitSceneRuntimeIdSync message)
        {
            SceneContainerId = message.SceneRuntimeId;
        }

        private void OnSceneObjectSpawn(SceneObjectSpawnSync message)
        {
            foreach (var model in message.SceneObjects)
            {
                Spawn(model);
            }
        }

        private void OnPickupItem(PickupItemSync message)
        {
            foreach (var model in message.PickupItems)
            {
                Remove(model);
            }

            foreach (var model in message.DroppedItems)
            {
                Spawn(model);
            }
        }

        private void OnOpenBox(OpenBoxSync message)
        {
            var box = FindBox(message.RuntimeId);
            if (box != null)
            {
                // An unknown id is ignored, e.g. a box not spawned yet or a box that lies inside
                // another box's content.
                box.Opened = true;
            }
        }

        /// <summary>
        /// The box lying in the scene with that runtime id, or null.
        /// </summary>
        private BoxModel FindBox(int runtimeId)
        {
            // Searches scene containers only, so a box held in another box's content is never
            // found; the null-conditional gives null when nothing matches.
            return _containers.Find(c => c.Model is BoxModel && c.Model.RuntimeId == runtimeId)?.Model as BoxModel;
        }

        private void Spawn(ISceneObjectModel model)
        {
            // A model whose ContainerId names a spawned box joins that box's content, with no
            // GameObject and no signal. Any other container id, the ground included, takes the
            // scene path below.
            var box = FindBox(model.ContainerId);
            if (box != null)
            {
                box.Content.Add(model);
                return;
            }

            // GetName gives the GameObject its localized item name.
            var container = new GameObject(GetName(model)).AddComponent<SceneObjectContainer>();
            container.Init(model);

            // SceneObjectScanner counts only trigger colliders that carry a SceneObjectContainer,
            // so this flag is what makes the item detectable.
            var trigger = container.gameObject.AddComponent<CapsuleCollider>();
            trigger.isTrigger = true;

            if (model is WeaponModel)
            {
                var weapon = _designSnapshot.Weapons.Find(w => w.Id == model.DesignId);
                // A weapon missing from the snapshot, or one with no asset name, still gets its
                // trigger and spawn signal, only without a visual.
                if (weapon != null && !string.IsNullOrEmpty(weapon.AssetName))
                {
                    // Passing false keeps the visual's local transform, so it sits relative to the
                    // container's position.
                    _weaponFactory.GetVisual(weapon.AssetName).transform.SetParent(container.transform, false);
                }
            }

            // The container is listed before the signal fires, so signal handlers can already find
            // a new box through FindBox.
            _containers.Add(container);
            _signalBus.Fire(new SpawnSceneObjectSignal { SceneObjectContainer = container });
        }

        /// <summary>
        /// Items are matched by runtime id and model type, since ids of different kinds may repeat.
        /// </summary>
        private void Remove(ISceneObjectModel model)
        {
            // Strips the item from its box's content when it lay inside one; such an item has no
            // scene container, so the search below usually finds nothing and returns.
            FindBox(model.ContainerId)?.Content.RemoveAll(item => item.RuntimeId == model.RuntimeId && item.GetType() == model.GetType());

            var container = _containers.Find(c => c.Model.RuntimeId == model.RuntimeId && c.Model.GetType() == model.GetType());
            if (container == null)
            {
                return;
            }

            _containers.Remove(container);
            // The signal fires before Destroy, so handlers receive the container while it still
            // exists; Object.Destroy takes effect only at the end of the frame.
            _signalBus.Fire(new PickupSceneObjectSignal { SceneObjectContainer = container });
            Object.Destroy(container.gameObject);
        }
    }
}
