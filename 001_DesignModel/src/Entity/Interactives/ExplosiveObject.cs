/*
 * Interactive object that adds float Damage and Radius values.
 */
namespace Design.Model.Entity.Interactives
{
    public class ExplosiveObject : InteractiveObject
    {
        public float Damage { get; set; }
        public float Radius { get; set; }
    }
}
