/*
 * A localized map with a collision scale factor, a collision map held as Base64 text, safe zone
 * and safe zone step configs, and the map configs that use it; the constructor creates all three
 * lists empty. Three members carry ClientExclude.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Json;

namespace Design.Model.Entity
{
    public class Map : LocalizedEntity
    {
        #region Properties

        public float CollisionScaleFactor { get; set; }

        [ClientExclude]
        public string CollisionMapBase64 { get; set; }

        [ClientExclude]
        public List<SafeZoneConfig> SafeZones { get; set; }
        [ClientExclude]
        public List<SafeZoneStepConfig> SafeZoneSteps { get; set; }

        public List<MapConfig> MapConfigs { get; set; }

        #endregion

        #region ctor

        public Map()
        {
            SafeZones = new List<SafeZoneConfig>();
            SafeZoneSteps = new List<SafeZoneStepConfig>();
            MapConfigs = new List<MapConfig>();
        }

        #endregion
    }
}
