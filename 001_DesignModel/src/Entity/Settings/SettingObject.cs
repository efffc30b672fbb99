/*
 * Abstract base for settings rows; its protected constructor restricts creation to subclasses.
 */
using Design.Model.Base;

namespace Design.Model.Entity.Settings
{
    public abstract class SettingObject : DbEntity
    {
        protected SettingObject() { }
    }
}
