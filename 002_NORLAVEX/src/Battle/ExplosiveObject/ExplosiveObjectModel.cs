/*
 * Destroyable health model, started from the health passed to the base, that adds the explosive's
 * asset name and blast radius as settable values.
 */
using NORLAVEX.Battle.Destroyable;

namespace NORLAVEX.Battle.ExplosiveObject
{
    public class ExplosiveObjectModel : DestroyableModel, IExplosiveObjectModel
    {
        public ExplosiveObjectModel(float health) : base(health)
        {
        }

        public string AssetName { get; set; }

        public float Radius { get; set; }
    }
}
