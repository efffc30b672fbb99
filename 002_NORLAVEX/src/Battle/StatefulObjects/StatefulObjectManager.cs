/*
 * Zenject initializable that runs a private static collection step for stateful objects when the
 * container initializes.
 */
using JetBrains.Annotations;
using Zenject;

namespace NORLAVEX.Battle.StatefulObjects
{
    public class StatefulObjectManager : IStatefulObjectManager, IInitializable
    {
        public void Initialize()
        {
            CollectAllStatefulObjects();
        }

        private static void CollectAllStatefulObjects()
        {
        }
    }
}
