// Stand-in for the game's server: one room and its battle. It keeps the players (health, kills, damage,
// position, weapons), the scene's loot and interactive objects, answers Authorize with the battle's state
// (await before the start, restore after it), deals damage and kills, relays each player's other requests to
// the rest as their Sync (the message numbered after the request) and finishes each player's battle with
// its results. When BattleTime runs out the zone closes on every living player but the leader's team. Its
// loot box, what the players carry and drop, and their pickups are in BattleRoomItems.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity.Attributes.Character;
using Design.Model.Entity.Attributes.Weapon;
using GameMode = Design.Model.Enums.GameMode;
using LiteNetLib;
using Torderia.Messaging;
using Torderia.Messaging.Protocol;
using Torderia.Messaging.Protocol.Base;
using Torderia.Messaging.Protocol.Dto.Enums;
using Torderia.Messaging.Protocol.Dto.Simple;
using Dto = Torderia.Messaging.Protocol.Dto;

namespace GameServer
{
    public sealed class BattleWeapon
    {
        public int RuntimeId { get; set; }
        public Design.Model.Entity.Weapon Design { get; set; }
        public int ChargedAmmo { get; set; }
    }

    public sealed class BattlePlayer
    {
        /// <summary>
        /// The player's account, null for a bot.
        /// </summary>
        public Account Account { get; set; }
        public int RuntimeId { get; set; }
        public string CharacterId { get; set; }
        public string Name { get; set; }
        public int SkinId { get; set; }
        public int TeamId { get; set; }
        public int Health { get; set; }
        public int Kills { get; set; }
        public int Damage { get; set; }
        public int Order { get; set; }
        public int Rating { get; set; }
        public bool IsBot => Account == null;
        public bool Alive => Health > 0;

        /// <summary>
        /// Set once the player's results are sent: the battle is over for the player.
        /// </summary>
        public bool Finished { get; set; }
        public NetPeer Peer { get; set; }
        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public List<BattleWeapon> Weapons { get; } = new List<BattleWeapon>();

        /// <summary>
        /// The rounds the player carries, by ammo design id.
        /// </summary>
        public Dictionary<int, int> Ammo { get; } = new Dictionary<int, int>();
    }

    public sealed partial class BattleRoom
    {
        public const int Waiting = 0;
        public const int Started = 1;
        public const int Closed = 2;

        private readonly Battles _battles;
        private readonly DateTime _createdAt = DateTime.UtcNow;
        private readonly Dto.SceneObjects _objects = new Dto.SceneObjects();
        private readonly List<Dto.InteractiveObject> _interactiveObjects = new List<Dto.InteractiveObject>();
        private int _nextRuntimeId = 1;
        private DateTime _startAt;
        private DateTime _finishAt;

        public BattleRoom(Battles battles, GameMode mode, int mapId)
        {
            _battles = battles;
            Mode = mode;
            MapId = mapId;
        }

        public string Id { get; } = Guid.NewGuid().ToString("N");
        public GameMode Mode { get; }
        public int MapId { get; }
        public int Status { get; private set; } = Waiting;

        /// <summary>
        /// The battle runs: it has started after its await.
        /// </summary>
        public bool Running { get; private set; }
        public List<BattlePlayer> Players { get; } = new List<BattlePlayer>();

        /// <summary>
        /// While waiting, the time until the battle begins; then the time until it ends.
        /// </summary>
        public TimeSpan TimeLeft(DateTime now)
        {
            var end = Status == Waiting ? _createdAt + _battles.JoinTime : Running ? _finishAt : _startAt + _battles.BattleTime;
            return end > now ? end - now : TimeSpan.Zero;
        }

        public void Join(Account account)
        {
            if (Players.All(p => p.Account != account))
            {
                Add(account, account.CharacterId, account.Name, account.SkinId);
            }
        }

        public void Update(DateTime now)
        {
            if (Status == Waiting && (now >= _createdAt + _battles.JoinTime || Players.Count >= _battles.MaxPlayers))
            {
                Begin(now);
            }
            else if (Status == Started && !Running && now >= _startAt)
            {
                Running = true;
                _finishAt = now + _battles.BattleTime;
                var started = New<BattleStartedSync>();
                started.TimeLeft = _battles.BattleTime;
                Broadcast(started);
            }
            else if (Status == Started && Running && now >= _finishAt)
            {
                // The zone closes: the living die, the weakest first, until the leader's team is left.
                var ranked = Players.Where(p => p.Alive).OrderByDescending(p => p.Kills).ThenByDescending(p => p.Damage)
                    .ThenByDescending(p => p.Health).ThenBy(p => Players.IndexOf(p)).ToList();
                for (var i = ranked.Count - 1; i > 0; i--)
                {
                    if (ranked[i].TeamId != ranked[0].TeamId)
                    {
                        Kill(ranked[i], ImpactType.DangerZone, null, null);
                    }
                }

                if (Status == Started)
                {
                    // A team alone (or nobody) is left when the zone closes.
                    ranked.ForEach(p =>
                    {
                        p.Order = 1;
                        Finish(p, true);
                    });
                    Status = Closed;
                }
            }

            if (Status == Started && Running)
            {
                UpdateActions(now);
            }
        }

        public void Receive(NetPeer peer, NetMessage message)
        {
            if (message is Authorize)
            {
                Authorize(peer, ((Authorize) message).CharacterId);
                return;
            }

            var player = Players.FirstOrDefault(p => p.Peer == peer);
            var anytime = message is SpectatePlayer || message is BetPlayer || message is BetTeam;
            string error = null;
            if (player == null)
            {
                error = "Not authorized";
            }
            else if (message is SelectPosition ? Running : !anytime && (!Running || !player.Alive))
            {
                error = message.GetType().Name + " is not allowed " + (Running ? player.Alive ? "after the start" : "after death" : "before the start");
            }

            if (error != null)
            {
                ValidationError(peer, error);
            }
            else if (message is DealDamage)
            {
                DealDamage(player, (DealDamage) message);
            }
            else if (message is Suicide)
            {
                Send(player, New<SuicideSync>());
                Kill(player, ImpactType.SelfDestroy, null, null);
            }
            else if (message is SelectPosition)
            {
                var select = (SelectPosition) message;
                player.Position = new Vector2(select.SpawnPointX, select.SpawnPointY);
                var sync = New<SelectPositionSync>();
                sync.PlayerId = player.RuntimeId;
                sync.Position = player.Position;
                Broadcast(sync);
            }
            else if (message is PickupItem)
            {
                Pickup(player, (PickupItem) message);
            }
            else if (message is OpenBox)
            {
                OpenBox(player, (OpenBox) message);
            }
            else if (message is TargetPosition)
            {
                var target = Players.FirstOrDefault(p => p.RuntimeId == ((TargetPosition) message).TargetId);
                var sync = New<TargetPositionSync>();
                sync.TargetId = ((TargetPosition) message).TargetId;
                sync.Position = target?.Position ?? Vector2.Zero;
                Send(player, sync);
            }
            else if (!Act(player, message))
            {
                Relay(player, message);
            }
        }

        public void Disconnected(NetPeer peer)
        {
            foreach (var player in Players.Where(p => p.Peer == peer))
            {
                player.Peer = null;
            }

            BroadcastSpectators();
        }

        private BattlePlayer Add(Account account, string characterId, string name, int skinId)
        {
            var snapshot = _battles.Snapshot;
            var health = snapshot.CharacterInitialSettings?.Attributes.OfType<HealthAttribute>().FirstOrDefault()?.Value ?? 100;
            var player = new BattlePlayer
            {
                Account = account,
                RuntimeId = _nextRuntimeId++,
                CharacterId = characterId,
                Name = name,
                SkinId = skinId,
                TeamId = TeamFor(account),
                Health = (int) health
            };
            var rules = snapshot.BattleRulesSettings;
            foreach (var id in new[] {rules?.DefaultWeapon1Id, rules?.DefaultWeapon2Id}.Where(id => id.HasValue))
            {
                var design = snapshot.Weapons.First(w => w.Id == id.Value);
                player.Weapons.Add(new BattleWeapon {RuntimeId = _nextRuntimeId++, Design = design, ChargedAmmo = MagazineSize(design)});
                var ammo = snapshot.Ammos.FirstOrDefault(a => a.Id == design.AmmoId);
                if (ammo != null)
                {
                    player.Ammo[ammo.Id] = ammo.InitialStack;
                }
            }

            Players.Add(player);
            return player;
        }

        /// <summary>
        /// The battle begins: bots join, each player gets a place on a circle round the map's centre, the
        /// scene gets its loot and interactive objects, and the await starts.
        /// </summary>
        private void Begin(DateTime now)
        {
            Status = Started;
            _startAt = now + _battles.WaitTime;
            var skins = _battles.Snapshot.Skins.Select(s => s.Id).DefaultIfEmpty(0).ToList();
            for (var i = 0; i < _battles.Bots && Players.Count < _battles.MaxPlayers; i++)
            {
                var bot = Add(null, "bot-" + Guid.NewGuid().ToString("N"), "Bot" + (i + 1), skins[i % skins.Count]);
                _battles.AddBot(this, bot);
            }

            for (var i = 0; i < Players.Count; i++)
            {
                var angle = 2 * Math.PI * i / Players.Count;
                Players[i].Position = new Vector2((float) (10 * Math.Cos(angle)), (float) (10 * Math.Sin(angle)));
            }

            var snapshot = _battles.Snapshot;
            _objects.RuntimeId = _nextRuntimeId++;
            _objects.Transform = Transform.Zero;
            var defaults = Players.SelectMany(p => p.Weapons).Select(w => w.Design.Id).ToList();
            foreach (var design in snapshot.Weapons.Where(w => !defaults.Contains(w.Id)))
            {
                var weapon = Add(_objects.Weapons);
                weapon.DesignId = design.Id;
                weapon.ChargedAmmo = MagazineSize(design);
                Place(weapon, _objects.Weapons.Length);
            }

            foreach (var design in snapshot.Ammos)
            {
                var ammo = Add(_objects.Ammos);
                ammo.DesignId = design.Id;
                ammo.Count = design.LootStack;
                Place(ammo, _objects.Weapons.Length + _objects.Ammos.Length);
            }

            AddLootBox(_objects.Weapons.Length + _objects.Ammos.Length + 1);

            foreach (var design in snapshot.InteractiveObjects)
            {
                var interactive = new Dto.InteractiveObject {DesignId = design.Id, CurrentHealth = design.InitialHealth};
                Place(interactive, 20 + _interactiveObjects.Count);
                _interactiveObjects.Add(interactive);
            }

            PlaceUsables(_objects.Weapons.Length + _objects.Ammos.Length + 2);
        }

        private void Place(Dto.Base.GameObject gameObject, int index)
        {
            gameObject.RuntimeId = _nextRuntimeId++;
            gameObject.Transform = new Transform(new Vector2(3 * (index % 5) - 6, 3 * (index / 5) - 6));
        }

        private void Authorize(NetPeer peer, string characterId)
        {
            var player = Players.FirstOrDefault(p => p.CharacterId == characterId);
            if (player == null || player.Finished)
            {
                ValidationError(peer, player == null ? "No character " + characterId + " in room " + Id : "The battle is over for " + player.Name);
                return;
            }

            player.Peer = peer;
            var now = DateTime.UtcNow;
            if (!Running)
            {
                var awaitSync = New<BattleAwaitSync>();
                Fill(awaitSync, player, _startAt - now);
                Send(player, awaitSync);
                return;
            }

            var restore = New<BattleRestoreSync>();
            restore.Kills = player.Kills;
            Fill(restore, player, TimeLeft(now));
            RestoreSafezone(restore.Safezone);
            Send(player, restore);
            var started = New<BattleStartedSync>();
            started.TimeLeft = TimeLeft(now);
            Send(player, started);
        }

        /// <summary>
        /// The battle's state as the player sees it: every player, the scene objects and the interactive
        /// ones.
        /// </summary>
        private void Fill(BattleStateSync state, BattlePlayer to, TimeSpan timeLeft)
        {
            state.TimeLeft = timeLeft > TimeSpan.Zero ? timeLeft : TimeSpan.Zero;
            state.Tokens = to.Account?.Wallet.Tokens ?? 0;
            foreach (var player in Players)
            {
                var dto = Add(state.Players);
                dto.RuntimeId = player.RuntimeId;
                dto.Transform = new Transform(player.Position, player.Rotation);
                dto.CharacterId = player.CharacterId;
                dto.CharacterName = player.Name;
                dto.SkinId = player.SkinId;
                dto.TeamId = player.TeamId;
                dto.CurrentHealth = player.Health;
                dto.IsBot = player.IsBot;
                foreach (var upgrade in player.Account?.Upgrades ?? new Dictionary<int, int>())
                {
                    var info = Add(dto.Upgrades);
                    info.DesignId = upgrade.Key;
                    info.Level = upgrade.Value;
                }

                foreach (var outfit in player.Account?.Outfits.Where(o => o.Dressed) ?? Enumerable.Empty<OwnedOutfit>())
                {
                    var info = Add(dto.Outfits);
                    info.DesignId = outfit.Id;
                    info.Level = outfit.Level;
                }

                var inventory = dto.Inventory;
                inventory.Backpack.DesignId = _battles.Snapshot.BattleRulesSettings?.DefaultBackpackId ?? 0;
                inventory.Backpack.RuntimeId = player.RuntimeId;
                for (var i = 0; i < player.Weapons.Count; i++)
                {
                    var slot = Add(inventory.WeaponSlots);
                    slot.Active = i == 0;
                    slot.Weapon.RuntimeId = player.Weapons[i].RuntimeId;
                    slot.Weapon.DesignId = player.Weapons[i].Design.Id;
                    slot.Weapon.ChargedAmmo = player.Weapons[i].ChargedAmmo;
                }

                foreach (var ammo in player.Ammo)
                {
                    var ammoSlot = Add(inventory.AmmoSlots);
                    ammoSlot.DesignId = ammo.Key;
                    ammoSlot.Count = ammo.Value;
                }
            }

            Copy(_objects, state.Objects);
            foreach (var interactive in _interactiveObjects.Where(o => o.CurrentHealth > 0))
            {
                Copy(interactive, Add(state.InteractiveObjects));
            }
        }

        private void DealDamage(BattlePlayer player, DealDamage damage)
        {
            var target = Players.FirstOrDefault(p => p.RuntimeId == damage.TargetId && p.Alive);
            var interactive = _interactiveObjects.FirstOrDefault(o => o.RuntimeId == damage.TargetId && o.CurrentHealth > 0);
            var weapon = player.Weapons.FirstOrDefault(w => w.RuntimeId == damage.WeaponRuntimeId);
            if (target == null && interactive == null || weapon == null)
            {
                ValidationError(player.Peer, weapon == null ? "No weapon " + damage.WeaponRuntimeId : "No living target " + damage.TargetId);
                return;
            }

            // A direct hit carries no factor; a blast's factor scales its damage. A critical hit and a scratch take
            // the weapon's factors.
            var perShot = weapon.Design.Attributes.OfType<DamagePerShotAttribute>().FirstOrDefault()?.Value ?? 0;
            var factor = damage.DamageFactor > 0 ? damage.DamageFactor : 1;
            factor *= damage.CriticalHit ? (float) (weapon.Design.Attributes.OfType<CriticalHitFactorAttribute>().FirstOrDefault()?.Value ?? 1) : 1;
            factor *= damage.ScratchHit ? (float) (weapon.Design.Attributes.OfType<ScratchHitFactorAttribute>().FirstOrDefault()?.Value ?? 1) : 1;
            var health = target?.Health ?? interactive.CurrentHealth;
            var amount = Math.Min(health, (int) Math.Round(perShot * factor * Math.Max(1, damage.EnhancedFactor)));
            health -= amount;
            player.Damage += amount;
            if (target != null)
            {
                target.Health = health;
            }
            else
            {
                interactive.CurrentHealth = health;
            }

            var sync = New<DealDamageSync>();
            sync.PlayerId = player.RuntimeId;
            sync.TargetId = damage.TargetId;
            sync.EnhancedFactor = damage.EnhancedFactor;
            sync.CriticalHit = damage.CriticalHit;
            sync.ScratchHit = damage.ScratchHit;
            sync.DamageAmount = amount;
            sync.HealthLeft = health;
            SetImpact(sync.ImpactOf, ImpactType.Player, player, weapon);
            Broadcast(sync);
            var update = New<UpdateHealthSync>();
            update.PlayerId = damage.TargetId;
            update.Health = health;
            Broadcast(update, player);
            if (target != null && !target.Alive)
            {
                Kill(target, ImpactType.Player, player, weapon);
            }
        }

        /// <summary>
        /// The player dies: everyone is told, the player's battle finishes at the place it died in, and the
        /// last one alive wins.
        /// </summary>
        private void Kill(BattlePlayer victim, ImpactType impact, BattlePlayer killer, BattleWeapon weapon)
        {
            victim.Order = Players.Count(p => p.Alive || p == victim);
            victim.Health = 0;
            if (killer != null && killer != victim)
            {
                killer.Kills++;
            }

            var killed = New<PlayerKilledSync>();
            killed.PlayerId = victim.RuntimeId;
            killed.Order = victim.Order;
            SetImpact(killed.ImpactOf, impact, killer, weapon);
            Drop(victim, killed.DroppedObjects);
            Broadcast(killed);
            Finish(victim, false);

            // The last team alive wins (in solo each player is a team).
            var alive = Players.Where(p => p.Alive).ToList();
            if (alive.Count > 0 && alive.All(p => p.TeamId == alive[0].TeamId))
            {
                alive.ForEach(p =>
                {
                    p.Order = 1;
                    Finish(p, true);
                });
            }

            if (alive.Select(p => p.TeamId).Distinct().Count() <= 1)
            {
                Status = Closed;
            }
        }

        private void Finish(BattlePlayer player, bool winner)
        {
            player.Finished = true;
            player.Rating = (Players.Count - player.Order) * 10 + player.Kills * 5;
            if (player.Account != null)
            {
                player.Account.Rating += player.Rating;
            }

            var finished = New<BattleFinishedSync>();
            finished.Time = Running ? DateTime.UtcNow - (_finishAt - _battles.BattleTime) : TimeSpan.Zero;
            finished.Winner = winner;
            finished.Order = player.Order;
            finished.Damage = player.Damage;
            finished.Kills = player.Kills;
            finished.Rating = player.Rating;
            var time = finished.Time;
            Send(player, finished);
            Finished(player, winner, time);
        }

        /// <summary>
        /// Hands the request on to the other players as its Sync, with the same fields and the sender's id.
        /// </summary>
        private void Relay(BattlePlayer player, NetMessage message)
        {
            if (message is UpdatePosition)
            {
                player.Position = ((UpdatePosition) message).Transform.Position;
                player.Rotation = ((UpdatePosition) message).Transform.Rotation;
            }

            var sync = _battles.Pool.GetMessage(message.Id + 1);
            foreach (var property in sync.GetType().GetProperties().Where(p => p.CanWrite && p.Name != nameof(NetMessage.Timestamp)))
            {
                var source = message.GetType().GetProperty(property.Name);
                if (property.Name == "PlayerId")
                {
                    property.SetValue(sync, player.RuntimeId);
                }
                else if (source != null && source.PropertyType == property.PropertyType)
                {
                    property.SetValue(sync, source.GetValue(message));
                }
            }

            if (sync is WeaponShootSync)
            {
                ((WeaponShootSync) sync).Position = player.Position;
            }

            sync.Timestamp = Now();
            Broadcast(sync, player);
        }

        private void ValidationError(NetPeer peer, string text)
        {
            var error = New<ValidationErrorSync>();
            error.Text = text;
            _battles.Send(peer, error);
            _battles.Pool.Recycle(error);
        }

        private static void SetImpact(Dto.ImpactOf impactOf, ImpactType type, BattlePlayer killer, BattleWeapon weapon)
        {
            impactOf.ImpactType = type;
            if (killer != null && weapon != null)
            {
                impactOf.ImpactOfPlayer.PlayerRuntimeId = killer.RuntimeId;
                impactOf.ImpactOfPlayer.WeaponDesignId = weapon.Design.Id;
                impactOf.ImpactOfPlayer.WeaponCategory = (int) weapon.Design.Category;
            }
        }

        private static int MagazineSize(Design.Model.Entity.Weapon design)
        {
            return (int) (design.Attributes.OfType<MagazineSizeAttribute>().FirstOrDefault()?.Value ?? 0);
        }

        private T New<T>() where T : NetMessage
        {
            var message = _battles.Pool.GetMessage<T>();
            message.Timestamp = Now();
            return message;
        }

        private float Now()
        {
            return (float) (DateTime.UtcNow - _createdAt).TotalSeconds;
        }

        private void Send(BattlePlayer player, NetMessage message)
        {
            if (player.Peer != null)
            {
                _battles.Send(player.Peer, message);
            }

            _battles.Pool.Recycle(message);
        }

        private void Broadcast(NetMessage message, BattlePlayer except = null)
        {
            foreach (var player in Players.Where(p => p.Peer != null && p != except))
            {
                _battles.Send(player.Peer, message);
            }

            _battles.Pool.Recycle(message);
        }

        private static T Add<T>(NetCollection<T> collection) where T : NetObject, new()
        {
            return ((INetCollectionExtender<T>) collection).GetOrCreate(collection.Length);
        }

        /// <summary>
        /// Copies a protocol object by writing it and reading it back into the other.
        /// </summary>
        private static void Copy<T>(T source, T target) where T : NetObject
        {
            var writer = new Torderia.Messaging.IO.TinyNetWriter();
            source.Serialize(writer);
            var reader = new Torderia.Messaging.IO.TinyNetReader();
            reader.SetBytes(writer.Data, 0, writer.Length);
            target.Deserialize(reader);
        }
    }
}
