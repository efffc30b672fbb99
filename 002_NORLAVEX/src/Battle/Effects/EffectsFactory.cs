/*
 * Pools effect particle objects by asset name. GetEffectParticle hands out a pooled instance, or
 * instantiates a new one from the effects prefab folder when the pool is empty, and activates it
 * before returning. RemoveEffectParticle unparents, stops, hides and returns the object to its
 * pool.
 */
using System.Collections.Generic;
using NORLAVEX.Factory;
using UnityEngine;

namespace NORLAVEX.Battle.Effects
{
    public class EffectsFactory : BaseFactory, IEffectFactory
    {
        private const string EffectPath = "Prefabs/Effects/";

        private readonly Dictionary<string, List<GameObject>> _effectParticles = new Dictionary<string, List<GameObject>>();

        public GameObject GetEffectParticle(string assetName)
        {
            if (!_effectParticles.TryGetValue(assetName, out List<GameObject> effects))
            {
                effects = new List<GameObject>();
                _effectParticles[assetName] = effects;
            }

            if (effects.Count == 0)
            {
                var effect = Instantiate<GameObject>(EffectPath + assetName);
                // The pool key is the object's name, so renaming an instance sends it back to the
                // wrong list, or makes RemoveEffectParticle throw on a name with no list.
                effect.name = assetName;
                effects.Add(effect);
            }

            var effectParticle = effects[0];
            effects.RemoveAt(0);
            effectParticle.gameObject.SetActive(true);
            return effectParticle;
        }

        public void RemoveEffectParticle(GameObject particleSystem)
        {
            // Unparenting keeps the pooled object alive if its former parent is later destroyed.
            particleSystem.transform.parent = null;
            particleSystem.GetComponentInChildren<ParticleSystem>(true).Stop(true);
            particleSystem.gameObject.SetActive(false);
            _effectParticles[particleSystem.name].Add(particleSystem);
        }
    }
}
