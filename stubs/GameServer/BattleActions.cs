// Stand-in for the game's server: what a room does beyond moving, shooting and dying. The safe zone follows the
// map's SafeZoneConfig steps, their times scaled from the design battle time to the room's: each step is
// announced, then shrinks the zone from the last circle to its own, and every DamageInterval hurts the players
// outside it. The scene's loot holds each kit and grenade of the design; a medical kit heals when its use ends,
// a steam kit regenerates for its duration and a grenade hurts the players within its radius where it lands.
// Emojis go to every player, a guide point to the player's team. A dead player spectates a living one (everyone
// learns how many watch whom) and bets tokens on a player or a team; when the one bet on wins, the bettor gets
// the design's bet reward, in battle and by mail. In a squad battle each squad is a team, the bots make teams of
// PlayersPerTeam, and the last team alive wins. A player's finished battle hands the lobby its reward
// (BattleRewardsSoloSettings), quest progress, battle record and last result.
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity.Accessories;
using Design.Model.Enums;
using Newtonsoft.Json;
using Torderia.Messaging;
using Torderia.Messaging.Protocol;
using Torderia.Messaging.Protocol.Dto.Enums;
using Torderia.Messaging.Protocol.Dto.Simple;
using Dto = Torderia.Messaging.Protocol.Dto;
using GameMode = Design.Model.Enums.GameMode;
using SafeZone = Design.Model.Unity.SafeZone;
using SafeZoneStep = Design.Model.Unity.SafeZoneStep;

namespace GameServer
{
    public sealed partial class BattleRoom
    {
        private readonly Dictionary<BattlePlayer, PlayerActions> _actions = new Dictionary<BattlePlayer, PlayerActions>();

        private readonly List<KeyValuePair<DateTime, Action>> _pending = new List<KeyValuePair<DateTime, Action>>();
        private List<SafeZoneStep> _zone;
        private int _announced;
        private DateTime _nextZoneDamage;

        private sealed class PlayerActions
        {
            public int Spectating = -1;
            public readonly HashSet<int> BetPlayers = new HashSet<int>();
            public readonly HashSet<int> BetTeams = new HashSet<int>();
            public int Medkits;
            public int Steamkits;
        }

        private PlayerActions Actions(BattlePlayer player)
        {
            PlayerActions actions;
            if (!_actions.TryGetValue(player, out actions))
            {
                _actions[player] = actions = new PlayerActions();
            }

            return actions;
        }

        /// <summary>
        /// Puts one of each kit and grenade of the design into the scene's loot, after its other items.
        /// </summary>
        private void PlaceUsables(int index)
        {
            var snapshot = _battles.Snapshot;
            foreach (var kit in snapshot.MedicalKits.Select(k => new {k.Id, Type = KitType.Medical})
                         .Concat(snapshot.SteamKits.Select(k => new {k.Id, Type = KitType.Steam})))
            {
                var dto = Add(_objects.Kits);
                dto.DesignId = kit.Id;
                dto.Type = kit.Type;
                Place(dto, index++);
            }

            foreach (var grenade in snapshot.AccessoryObjects.OfType<Grenade>())
            {
                var dto = Add(_objects.Accessories);
                dto.DesignId = grenade.Id;
                Place(dto, index++);
            }
        }

        /// <summary>
        /// The team a new player joins: in solo a team of his own; in a squad battle his squad's, or for a bot the
        /// first team of bots with room (PlayersPerTeam), else a new one.
        /// </summary>
        private int TeamFor(Account account)
        {
            if (Mode != GameMode.Squad)
            {
                return Players.Count + 1;
            }

            var squad = account == null ? null : RoutesSocial.SquadOf(account);
            var size = _battles.Snapshot.CommonSquadSettings?.PlayersPerTeam ?? 1;
            var team = Players.Where(p => account == null ? p.IsBot : squad != null && p.Account != null && RoutesSocial.SquadOf(p.Account) == squad)
                .GroupBy(p => p.TeamId).FirstOrDefault(t => t.Count() < size);
            return team?.Key ?? Players.Select(p => p.TeamId).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>
        /// Handles the requests that are more than a relay; false for the others.
        /// </summary>
        private bool Act(BattlePlayer player, NetMessage message)
        {
            string error = null;
            if (message is UseKitBegin || message is UseKitEnd)
            {
                error = UseKit(player, message);
            }
            else if (message is UseAccessoryEnd && !((UseAccessoryEnd) message).Canceled)
            {
                error = ThrowGrenade(player, (UseAccessoryEnd) message);
            }
            else if (message is ShowEmoji)
            {
                var sync = New<ShowEmojiSync>();
                sync.PlayerId = player.RuntimeId;
                sync.Emoji = ((ShowEmoji) message).Emoji;
                Broadcast(sync);
            }
            else if (message is GuideTeam)
            {
                var sync = New<GuideTeamSync>();
                sync.PlayerId = player.RuntimeId;
                sync.Endpoint = ((GuideTeam) message).Endpoint;
                foreach (var mate in Players.Where(p => p.TeamId == player.TeamId && p.Peer != null))
                {
                    _battles.Send(mate.Peer, sync);
                }

                _battles.Pool.Recycle(sync);
            }
            else if (message is SpectatePlayer)
            {
                error = Spectate(player, ((SpectatePlayer) message).TargetId);
            }
            else if (message is BetPlayer || message is BetTeam)
            {
                error = Bet(player, message);
            }
            else
            {
                return false;
            }

            if (error != null)
            {
                ValidationError(player.Peer, error);
            }

            return true;
        }

        private string UseKit(BattlePlayer player, NetMessage message)
        {
            var begin = message as UseKitBegin;
            var end = message as UseKitEnd;
            var runtimeId = begin?.RuntimeId ?? end.RuntimeId;
            Dto.SceneObjects carried;
            var kit = _carried.TryGetValue(player.RuntimeId, out carried) ? carried.Kits.FirstOrDefault(k => k.RuntimeId == runtimeId) : null;
            if (kit == null)
            {
                return player.Name + " carries no kit " + runtimeId;
            }

            if (begin != null)
            {
                var sync = New<UseKitBeginSync>();
                sync.PlayerId = player.RuntimeId;
                sync.RuntimeId = runtimeId;
                sync.Type = kit.Type;
                Broadcast(sync);
                return null;
            }

            var endSync = New<UseKitEndSync>();
            endSync.PlayerId = player.RuntimeId;
            endSync.RuntimeId = runtimeId;
            endSync.Type = kit.Type;
            endSync.Canceled = end.Canceled;
            Broadcast(endSync);
            if (end.Canceled)
            {
                return null;
            }

            // The kit's values are read before it leaves the collection, which reuses its objects.
            var snapshot = _battles.Snapshot;
            var medical = kit.Type == KitType.Medical ? snapshot.MedicalKits.First(k => k.Id == kit.DesignId) : null;
            var steam = medical == null ? snapshot.SteamKits.First(k => k.Id == kit.DesignId) : null;
            Move(carried.Kits, k => k.RuntimeId == runtimeId, new NetCollection<Dto.Kit>());
            if (medical != null)
            {
                Actions(player).Medkits++;
                Heal(player, medical.HealthModifierAbsolute);
            }
            else
            {
                Actions(player).Steamkits++;
                var now = DateTime.UtcNow;
                for (var tick = steam.Tick; steam.RegenPerTickAbsolute > 0 && tick > TimeSpan.Zero && tick <= steam.DurationTime; tick += steam.Tick)
                {
                    _pending.Add(new KeyValuePair<DateTime, Action>(now + tick, () => Heal(player, steam.RegenPerTickAbsolute)));
                }
            }

            return null;
        }

        private void Heal(BattlePlayer player, float amount)
        {
            if (player.Alive && amount > 0)
            {
                player.Health = Math.Min(MaxHealth(), player.Health + (int) amount);
                var sync = New<UpdateHealthSync>();
                sync.PlayerId = player.RuntimeId;
                sync.Health = player.Health;
                Broadcast(sync);
            }
        }

        /// <summary>
        /// Damage apart from a shot (a grenade's, the zone's): everyone learns the hit and the health it left
        /// (the one who dealt it from the hit), and a player left without health dies.
        /// </summary>
        private void Hurt(BattlePlayer target, int amount, ImpactType impact, BattlePlayer by, BattleWeapon weapon)
        {
            amount = Math.Min(target.Health, amount);
            target.Health -= amount;
            if (by != null && by != target)
            {
                by.Damage += amount;
            }

            var sync = New<DealDamageSync>();
            sync.PlayerId = by?.RuntimeId ?? -1;
            sync.TargetId = target.RuntimeId;
            sync.DamageAmount = amount;
            sync.HealthLeft = target.Health;
            SetImpact(sync.ImpactOf, impact, by, weapon);
            Broadcast(sync);
            var update = New<UpdateHealthSync>();
            update.PlayerId = target.RuntimeId;
            update.Health = target.Health;
            Broadcast(update, by);
            if (!target.Alive && Status == Started)
            {
                Kill(target, impact, by, weapon);
            }
        }

        private int MaxHealth()
        {
            var attributes = _battles.Snapshot.CharacterInitialSettings?.Attributes;
            return (int) (attributes?.OfType<Design.Model.Entity.Attributes.Character.HealthAttribute>().FirstOrDefault()?.Value ?? 100);
        }

        /// <summary>
        /// The throw goes to the other players; when the grenade lands its damage falls on everyone within its
        /// radius, the thrower included.
        /// </summary>
        private string ThrowGrenade(BattlePlayer player, UseAccessoryEnd use)
        {
            Dto.SceneObjects carried;
            var accessory = _carried.TryGetValue(player.RuntimeId, out carried) ? carried.Accessories.FirstOrDefault(a => a.RuntimeId == use.RuntimeId) : null;
            var grenade = _battles.Snapshot.AccessoryObjects.OfType<Grenade>().FirstOrDefault(g => g.Id == accessory?.DesignId);
            if (grenade == null)
            {
                return player.Name + " carries no grenade " + use.RuntimeId;
            }

            Move(carried.Accessories, a => a.RuntimeId == use.RuntimeId, new NetCollection<Dto.Accessory>());
            var position = use.Position;
            // The grenade stands as the weapon of its damage and kills.
            var weapon = new BattleWeapon {RuntimeId = use.RuntimeId, Design = new Design.Model.Entity.Weapon {Id = grenade.Id, Category = WeaponCategory.Grenade}};
            Relay(player, use);
            _pending.Add(new KeyValuePair<DateTime, Action>(DateTime.UtcNow.AddSeconds(Math.Max(0, use.Delay)), () =>
            {
                foreach (var target in Players.Where(p => p.Alive && Distance(p.Position, position) <= grenade.Radius).ToList())
                {
                    Hurt(target, (int) grenade.Damage, ImpactType.Player, player, weapon);
                }
            }));
            return null;
        }

        private static float Distance(Vector2 a, Vector2 b)
        {
            return (float) Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        /// <summary>
        /// A player whose battle is over watches a living one; everyone learns the new spectator counts.
        /// </summary>
        private string Spectate(BattlePlayer player, int targetId)
        {
            var target = Players.FirstOrDefault(p => p.RuntimeId == targetId && p.Alive);
            if (player.Alive || target == null || target == player)
            {
                return player.Alive ? "Only a dead player spectates" : "No living player " + targetId + " to spectate";
            }

            Actions(player).Spectating = targetId;
            var sync = New<SpectatePlayerSync>();
            sync.TargetId = targetId;
            Send(player, sync);
            BroadcastSpectators();
            return null;
        }

        private void BroadcastSpectators()
        {
            var sync = New<SpectateUpdateSync>();
            foreach (var target in _actions.Where(a => a.Key.Peer != null && a.Value.Spectating >= 0).GroupBy(a => a.Value.Spectating))
            {
                var spectators = Add(sync.Spectators);
                spectators.PlayerId = target.Key;
                spectators.Count = target.Count();
            }

            Broadcast(sync);
        }

        /// <summary>
        /// A bet costs the design's tokens and is open while enough players (or teams) are alive, once per
        /// player or team bet on.
        /// </summary>
        private string Bet(BattlePlayer player, NetMessage message)
        {
            var snapshot = _battles.Snapshot;
            var onPlayer = message as BetPlayer;
            var target = onPlayer == null ? null : Players.FirstOrDefault(p => p.RuntimeId == onPlayer.TargetId && p.Alive);
            var teamId = onPlayer == null ? ((BetTeam) message).TeamId : target?.TeamId ?? -1;
            var alive = Players.Where(p => p.Alive);
            var open = onPlayer != null
                ? alive.Count() >= (snapshot.BetSoloSettings?.MinAlivePlayersToBet ?? 0)
                : alive.Select(p => p.TeamId).Distinct().Count() >= (snapshot.BetSquadSettings?.MinAliveTeamsToBet ?? 0);
            var cost = (onPlayer != null ? snapshot.BetSoloSettings?.CostInTokens : snapshot.BetSquadSettings?.CostInTokens) ?? 0;
            var bets = onPlayer != null ? Actions(player).BetPlayers : Actions(player).BetTeams;
            var id = onPlayer?.TargetId ?? teamId;
            var error = player.Account == null ? "Bots do not bet"
                : !alive.Any(p => onPlayer != null ? p == target : p.TeamId == teamId) ? "Nobody alive to bet on: " + id
                : !open ? "Betting is closed"
                : bets.Contains(id) ? "A bet on " + id + " is made already"
                : player.Account.Wallet.Tokens < cost ? "Not enough tokens"
                : null;
            if (error != null)
            {
                return error;
            }

            player.Account.Wallet.Tokens -= cost;
            bets.Add(id);
            if (onPlayer != null)
            {
                var sync = New<BetPlayerSync>();
                sync.PlayerId = player.RuntimeId;
                sync.TargetId = id;
                Broadcast(sync);
            }
            else
            {
                var sync = New<BetTeamSync>();
                sync.PlayerId = player.RuntimeId;
                sync.TeamId = id;
                Broadcast(sync);
            }

            return null;
        }

        /// <summary>
        /// The zone's steps, damage ticks, regenerations and landing grenades that are due.
        /// </summary>
        private void UpdateActions(DateTime now)
        {
            foreach (var due in _pending.Where(p => p.Key <= now).ToList())
            {
                _pending.Remove(due);
                if (Status == Started)
                {
                    due.Value();
                }
            }

            var zone = Zone();
            if (Status != Started || zone.Count < 2)
            {
                return;
            }

            if (_announced + 1 < zone.Count && now >= At(zone[_announced + 1].AnnounceTime))
            {
                var index = ++_announced;
                var announce = New<SafezoneAnnounceSync>();
                announce.Src = Circle(zone[index - 1]);
                announce.Dst = Circle(zone[index]);
                announce.ActiveIn = At(zone[index].ActivationTime) - now;
                Broadcast(announce);
                _pending.Add(new KeyValuePair<DateTime, Action>(At(zone[index].ActivationTime), () =>
                {
                    var activate = New<SafezoneActivateSync>();
                    activate.FinishIn = At(zone[index].FinishTime) - DateTime.UtcNow;
                    Broadcast(activate);
                }));
            }

            var step = zone.Skip(1).LastOrDefault(s => now >= At(s.ActivationTime));
            if (step == null || step.Damage <= 0 || now < _nextZoneDamage)
            {
                return;
            }

            _nextZoneDamage = now.AddSeconds(Math.Max(1, step.DamageInterval));
            var area = Current(zone, zone.IndexOf(step), now);
            foreach (var player in Players.Where(p => p.Alive && Distance(p.Position, area.Center) > area.Radius).ToList())
            {
                Hurt(player, step.Damage, ImpactType.DangerZone, null, null);
            }
        }

        /// <summary>
        /// The time of a zone step's time in seconds, scaled from the design battle time to the room's.
        /// </summary>
        private DateTime At(int seconds)
        {
            var design = _battles.Snapshot.CommonSoloSettings?.BattleTime ?? _battles.BattleTime;
            return _finishAt - _battles.BattleTime + TimeSpan.FromSeconds(seconds * _battles.BattleTime.TotalSeconds / Math.Max(1, design.TotalSeconds));
        }

        private static Area Circle(SafeZoneStep step)
        {
            return new Area(new Vector2(step.X, step.Y), step.Radius);
        }

        /// <summary>
        /// The zone of a step at a time: the last step's circle until the step activates, then shrinking to
        /// its own until it finishes.
        /// </summary>
        private Area Current(List<SafeZoneStep> zone, int index, DateTime now)
        {
            var from = Circle(zone[index - 1]);
            var to = Circle(zone[index]);
            var activeAt = At(zone[index].ActivationTime);
            var finishAt = At(zone[index].FinishTime);
            var t = finishAt > activeAt ? Math.Max(0, Math.Min(1, (now - activeAt).TotalSeconds / (finishAt - activeAt).TotalSeconds)) : 1;
            return new Area(new Vector2((float) (from.Center.X + (to.Center.X - from.Center.X) * t), (float) (from.Center.Y + (to.Center.Y - from.Center.Y) * t)),
                (float) (from.Radius + (to.Radius - from.Radius) * t));
        }

        /// <summary>
        /// The map's zone steps in order, the first being the zone before any shrinks; none without a config.
        /// </summary>
        private List<SafeZoneStep> Zone()
        {
            if (_zone == null)
            {
                var config = _battles.Snapshot.SafeZoneConfigs?.FirstOrDefault(c => c.MapId == MapId);
                _zone = config == null ? new List<SafeZoneStep>() : JsonConvert.DeserializeObject<SafeZone>(config.Json).Steps.OrderBy(s => s.Order).ToList();
            }

            return _zone;
        }

        /// <summary>
        /// The zone announced last, for a player who comes back to the battle.
        /// </summary>
        private void RestoreSafezone(Dto.Safezone safezone)
        {
            var zone = Zone();
            safezone.Exists = _announced > 0;
            if (!safezone.Exists)
            {
                return;
            }

            safezone.AnnounceTime = At(zone[_announced].AnnounceTime);
            safezone.ActiveAt = At(zone[_announced].ActivationTime);
            safezone.FinishAt = At(zone[_announced].FinishTime);
            safezone.Src = Circle(zone[_announced - 1]);
            safezone.Dst = Circle(zone[_announced]);
        }

        /// <summary>
        /// The player's battle is over: the bettors on a winner get their prize, and the lobby gets the player's
        /// reward, quest progress, battle record and result.
        /// </summary>
        private void Finished(BattlePlayer player, bool winner, TimeSpan time)
        {
            if (winner)
            {
                // A bet on the winning team pays once, for its first winner.
                var bettors = _actions.Where(a => a.Value.BetPlayers.Contains(player.RuntimeId)).Select(a => a.Key).ToList();
                bettors.AddRange(_actions.Where(a => a.Value.BetTeams.Remove(player.TeamId)).Select(a => a.Key).ToList());
                foreach (var bettor in bettors.Where(p => p.Account != null))
                {
                    var reward = RoutesQuests.Draw((Mode == GameMode.Solo ? _battles.Snapshot.BetSoloSettings?.Reward : _battles.Snapshot.BetSquadSettings?.Reward), bettor.Account);
                    var prize = New<BetPrizeSync>();
                    prize.Soft = reward.Soft;
                    prize.Hard = reward.Hard;
                    prize.Tokens = reward.Tokens;
                    prize.MaterialIds.AddRange(reward.Materials.SelectMany(m => Enumerable.Repeat(m.Id, m.Amount ?? 1)));
                    Send(bettor, prize);
                    RoutesMail.MailBetPrize(_battles.Server, bettor.Account, reward);
                }
            }

            var account = player.Account;
            if (account == null)
            {
                return;
            }

            var rules = _battles.Snapshot.BattleRewardsSoloSettings;
            if (rules != null)
            {
                var outlived = Players.Count - player.Order;
                var battle = new PendingReward();
                battle.Reward.Xp = (int) Math.Round(rules.XpConstant + rules.XpProgressionCoefficient * outlived
                                                    + rules.XpDamageCoefficient * player.Damage + rules.XpKillsCoefficient * player.Kills);
                battle.Reward.Soft = (int) Math.Round(rules.SoftCurrencyConstant + rules.SoftCurrencyProgressionCoefficient * outlived
                                                      + rules.SoftCurrencyDamageCoefficient * player.Damage + rules.SoftCurrencyKillsCoefficient * player.Kills);
                RoutesLobby.AddReward(account, battle);
            }

            var server = _battles.Server;
            var actions = Actions(player);
            RoutesQuests.Count(server, account, StandardQuestTargetType.KillEnemy, player.Kills);
            RoutesQuests.Count(server, account, StandardQuestTargetType.Damage, player.Damage);
            RoutesQuests.Count(server, account, StandardQuestTargetType.LiveInBattle, (int) time.TotalSeconds);
            RoutesQuests.Count(server, account, StandardQuestTargetType.UseMedkit, actions.Medkits);
            RoutesQuests.Count(server, account, StandardQuestTargetType.UseSteampack, actions.Steamkits);
            if (_battles.Snapshot.StandardQuests.Select(q => q.Target).OfType<Design.Model.Entity.Quest.StandardQuestGetPlaceInBattleTarget>().Any(t => player.Order <= t.Place))
            {
                RoutesQuests.Count(server, account, StandardQuestTargetType.GetPlaceInBattle, 1);
            }

            var stats = RoutesSocial.StatsOf(account);
            stats.TotalBattles++;
            stats.TotalWins += winner ? 1 : 0;
            stats.Top5Battles += player.Order <= 5 ? 1 : 0;
            stats.TotalKills += player.Kills;
            stats.TotalDamage += player.Damage;
            stats.MaxKills = Math.Max(stats.MaxKills, player.Kills);
            stats.MaxDamage = Math.Max(stats.MaxDamage, player.Damage);
            var survival = TimeSpan.FromSeconds(Math.Floor(time.TotalSeconds));
            if (survival > TimeSpan.Parse(stats.SurvivalTime))
            {
                stats.SurvivalTime = survival.ToString(@"hh\:mm\:ss");
            }

            RoutesMail.SetLastBattleResult(account, player.Kills, player.Order, time);
        }
    }
}
