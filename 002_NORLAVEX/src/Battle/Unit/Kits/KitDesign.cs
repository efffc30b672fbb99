using System;
using NORLAVEX.DesignModel;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.Unit.Kits
{
    /// <summary>
    /// The design values of a medical or steam kit that kit use reads: activation and effect
    /// times, the slowdown while applying and the effect particle.
    /// </summary>
    public class KitDesign
    {
        private KitDesign(TimeSpan activationTime, TimeSpan durationTime, float slowdown, string assetNameFx)
        {
            ActivationTime = (float)activationTime.TotalSeconds;
            DurationTime = (float)durationTime.TotalSeconds;
            Slowdown = slowdown;
            AssetNameFx = string.IsNullOrEmpty(assetNameFx) ? null : assetNameFx;
        }

        public float ActivationTime { get; }
        public float DurationTime { get; }
        public float Slowdown { get; }
        public string AssetNameFx { get; }

        /// <summary>
        /// Null when the design has no kit of that type and id.
        /// </summary>
        public static KitDesign Find(IDesignSnapshot designSnapshot, KitType type, int designId)
        {
            switch (type)
            {
                case KitType.Medical:
                    var medicalKit = designSnapshot.MedicalKits.Find(k => k.Id == designId);
                    return medicalKit == null ? null : new KitDesign(medicalKit.ActivationTime, medicalKit.DurationTime, medicalKit.Slowdown, medicalKit.AssetNameFx);
                case KitType.Steam:
                    var steamKit = designSnapshot.SteamKits.Find(k => k.Id == designId);
                    return steamKit == null ? null : new KitDesign(steamKit.ActivationTime, steamKit.DurationTime, steamKit.Slowdown, steamKit.AssetNameFx);
                default:
                    return null;
            }
        }
    }
}
