/*
 * Holds a selectable target for subclasses, which reach it through the protected Target property.
 */
namespace NORLAVEX.Targets.Rules
{
    public class SelectTargetRule
    {
        protected ITargetSelectable Target { get; private set; }

        public SelectTargetRule(ITargetSelectable target)
        {
            Target = target;
        }

        public void CheckTarget()
        {
           
        }
    }
}
