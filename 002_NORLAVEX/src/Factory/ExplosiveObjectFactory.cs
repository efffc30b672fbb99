/*
 * Builds explosive objects from the design snapshot. Each call clones a shell view plus the intact
 * and destroyed asset prefabs, wraps them with a model that holds health and radius, and returns a
 * controller. It also keeps a pool of explosion particles, which the view can reach through this
 * factory.
 */
using System.Linq;
using Design.Model.Entity.Interactives;
using NORLAVEX.Battle.ExplosiveObject;
using NORLAVEX.DesignModel;
using NORLAVEX.Pool;
using UnityEngine;

namespace NORLAVEX.Factory
{
    public class ExplosiveObjectFactory : BaseFactory, IExplosiveObjectFactory
    {
        private const string InteractivePath = "Prefabs/Interactives/";
        private const string ViewPath = "Views/";
        private const string ParticlePath = "Particles/";
        
        private const string ExplosiveObject = "ExplosiveObject";
        
        private readonly ExpandablePoolItems<ExplosiveParticle> _explosiveParticles;

        [Zenject.Inject] private IDesignSnapshot _designSnapshot;

        private string _explosiveParticle = "ExplosiveParticle";
        
        public ExplosiveObjectFactory()
        {
            // The pool is handed CreateExplosiveParticle to build particles from
            // "Prefabs/Interactives/Particles/ExplosiveParticle".
            _explosiveParticles = new ExpandablePoolItems<ExplosiveParticle>(CreateExplosiveParticle, 10);
        }
        
        public IExplosiveObjectController Create(int designId)
        {
            // This picks the first interactive object with a matching id; an entry of another type
            // also yields null after the cast.
            var data = _designSnapshot.InteractiveObjects.FirstOrDefault(o => o.Id == designId) as Design.Model.Entity.Interactives.ExplosiveObject;
            if (data == null)
            {
                Debug.LogError($"Interactive Object is missing in design model. Design id = {designId}");
                // Returns null without creating anything.
                return null;
            }

            var view = Instantiate<ExplosiveObjectView> (InteractivePath+ExplosiveObject);
            var assetEntire = CreateAsset(data.AssetName);
            var assetDestroyed = CreateAsset(data.AssetNameDestroyed);

            var explosiveObjectModel = GetExplosiveModel(data.InitialHealth, data.Radius);
            explosiveObjectModel.AssetName = data.AssetName;

            // The view receives this factory, which exposes GetExplosiveParticle.
            view.InitView(explosiveObjectModel, assetEntire, assetDestroyed, this);
        
  
            var controller = new ExplosiveObjectController(view, explosiveObjectModel);
    
            return controller;
        }

        public ExplosiveParticle GetExplosiveParticle()
        {
            return _explosiveParticles.GetItem();
        }

        private GameObject CreateAsset(string assetName)
        {
            // Asset names come from the design data, e.g. an AssetName of "Barrel" loads
            // "Prefabs/Interactives/Views/Barrel".
            return Instantiate<GameObject> (InteractivePath + ViewPath + assetName);
        }

        private ExplosiveParticle CreateExplosiveParticle()
        {
            return Instantiate<ExplosiveParticle> (InteractivePath + ParticlePath + _explosiveParticle);
        }

        private IExplosiveObjectModel GetExplosiveModel(int currentHealth, float radius)
        {
            return new ExplosiveObjectModel(currentHealth) {Radius = radius};
        }
    }
}
