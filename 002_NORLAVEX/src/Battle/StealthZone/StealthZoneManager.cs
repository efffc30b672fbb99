/*
 * Links scene stealth zones to the effect system. On initialization it finds every StealthZone in
 * the scene and passes itself to each one, and the zones then report units entering or leaving.
 * Each report resolves the unit's controller from its transform and applies or removes the given
 * stealth effect.
 */
using NORLAVEX.Battle.Domain;
using UnityEngine;
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Mapping;
using Zenject;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Effects;
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.StealthZone
{
    public class StealthZoneManager : IStealthZoneManager, IInitializable
    {
        [Inject] private readonly UnitTransformMapper _unitTransformMapper;
        [Inject] private readonly IEffectManager _effectManager;

        public void Initialize()
        {
            // Only zones present at initialization are found, so zones created later never receive
            // this manager.
            var stealthZones = Object.FindObjectsOfType<StealthZone>();

            foreach (var stealthZone in stealthZones)
            {
                stealthZone.Init(this);
            }
        }

        public void UnitEnter(IUnitView view, StealthEffect effect)
        {
            var controller = _unitTransformMapper.GetValue(view.Transform);
            _effectManager.ApplyEffect(controller, effect);
        }

        public void UnitLeave(IUnitView view, StealthEffect effect)
        {
            var controller = _unitTransformMapper.GetValue(view.Transform);
            _effectManager.RemoveEffect(controller, effect);
        }
    }
}
