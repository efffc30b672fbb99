/*
 * Root entity with an integer Id; ToString uses the runtime type, so a subclass Foo with Id 7
 * gives "Foo/7".
 */
using Design.Model.Entity;
using Design.Model.Json;

namespace Design.Model.Base
{
    public abstract class DbEntity
    {
        public int Id { get; set; }

        public override string ToString()
        {
            return string.Format("{0}/{1}", GetType().Name, Id);
        }
    }
}
