/*
 * Extends DbEntity with design name, notes and asset name; only the notes carry ClientExclude.
 */
using Design.Model.Entity;
using Design.Model.Json;

namespace Design.Model.Base
{
    public abstract class DesignEntity : DbEntity
    {
        public string DesignName { get; set; }

        [ClientExclude]
        public string DesignNotes { get; set; }

        public string AssetName { get; set; }
    }
}
