/*
 * Lets each notification row view accept any status notification but react only to its own model
 * type, passing matching models to OnApplyModel.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Screens.StatusNotification.Domain;

namespace NORLAVEX.Lobby.Screens.StatusNotification
{
    public abstract class NotificationItemView<TModel> : ViewPresenter, INotificationItemView
        where TModel : class, IStatusNotification
    {
        public void ApplyModel(IStatusNotification model)
        {
            // A model of any other type, or null, is ignored and the view stays as it was.
            var concreteModel = model as TModel;
            if (concreteModel != null)
            {
                OnApplyModel(concreteModel);
            }
        }

        protected virtual void OnApplyModel(TModel model)
        {
        }
    }
}
