using UnityEngine;

namespace NORLAVEX.Battle.Effects
{
    /// <summary>
    /// Hands out pooled effect particles by asset name and takes them back.
    /// </summary>
    public interface IEffectFactory
    {
        GameObject GetEffectParticle(string assetName);

        void RemoveEffectParticle(GameObject particleSystem);
    }
}
