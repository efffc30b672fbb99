/*
 * InitView must run before the object can die. It parents both asset instances under this view,
 * shows only the intact one, stores the model and subscribes OnDie to its death.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Factory;
using UnityEngine;

namespace NORLAVEX.Battle.ExplosiveObject
{
    /// <summary>
    /// Shows the intact asset while the object lives; on death it swaps to the destroyed asset and
    /// plays a pooled explosion over the blast radius.
    /// </summary>
    public class ExplosiveObjectView : DestroyableView
    {
        private IExplosiveObjectModel _model;
        private IExplosiveObjectFactory _factory;
        private GameObject _assetEntire;
        private GameObject _assetDestroyed;

        public void InitView(IExplosiveObjectModel model, GameObject assetEntire, GameObject assetDestroyed, IExplosiveObjectFactory factory)
        {
            _model = model;
            _factory = factory;
            _assetEntire = Attach(assetEntire, true);
            _assetDestroyed = Attach(assetDestroyed, false);
            ApplyModel(model);
            // This subscription is removed in OnDispose; the null check there covers a view
            // disposed before InitView ran.
            _model.DieEvent += OnDie;
        }

        protected override void OnDispose()
        {
            if (_model != null)
            {
                _model.DieEvent -= OnDie;
            }
        }

        private GameObject Attach(GameObject asset, bool active)
        {
            // With worldPositionStays false, the asset keeps its local transform; its position is
            // then zeroed so it sits at the view's origin.
            asset.transform.SetParent(transform, false);
            asset.transform.localPosition = Vector3.zero;
            asset.SetActive(active);
            return asset;
        }

        private void OnDie()
        {
            _assetEntire.SetActive(false);
            _assetDestroyed.SetActive(true);

            var particle = _factory.GetExplosiveParticle();
            // If the factory returns no particle, the asset swap still happens and only the
            // explosion is skipped.
            if (particle != null)
            {
                particle.transform.position = transform.position;
                particle.Play(_model.Radius);
            }
        }
    }
}
