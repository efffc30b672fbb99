using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Targets;

namespace NORLAVEX.Battle.ExplosiveObject
{
    /// <summary>
    /// Ties an explosive object's view and model together and makes it a target.
    /// </summary>
    public class ExplosiveObjectController : DestroyableController, IExplosiveObjectController
    {
        private readonly ExplosiveObjectView _view;

        public ExplosiveObjectController(ExplosiveObjectView view, IExplosiveObjectModel model) : base(view, model)
        {
            _view = view;
            Target = new Target(this);
        }

        public ITargetSelectable Target { get; }

        protected override void OnDispose()
        {
            Target.Dispose();
            _view.Dispose();
        }
    }
}
