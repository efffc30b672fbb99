/*
 * Abstract base for localized interactive objects, carrying effect and destroyed asset names, a
 * value tier through IEntityTier, and collision size and initial health for physics.
 */
using Design.Model.Base;
using Design.Model.Entity.Interactives;
using Design.Model.Enums;
using Design.Model.Api;

namespace Design.Model.Entity
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public abstract class InteractiveObject : LocalizedEntity, IEntityTier
    {
        #region Properties

        public string AssetNameFx { get; set; }
        public string AssetNameDestroyed { get; set; }
        public int ValueTier { get; set; }

        #endregion

        #region Physic

        public int CollisionSize { get; set; }
        public int InitialHealth { get; set; }

        #endregion
    }
}
