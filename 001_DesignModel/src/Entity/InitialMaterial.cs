/*
 * Starting material entry in character initial settings: an optional material and its amount, tied
 * to its settings by required id.
 */
using System;
using Design.Model.Base;
using Design.Model.Entity.Settings;

namespace Design.Model.Entity
{
    public class InitialMaterial : DbEntity
    {
        #region Properties

        public CharacterInitialSettings CharacterInitialSettings { get; set; }
        public int CharacterInitialSettingsId { get; set; }

        public Material Material { get; set; }
        public Int32? MaterialId { get; set; }

        public Int32 Amount { get; set; }

        #endregion
    }
}
