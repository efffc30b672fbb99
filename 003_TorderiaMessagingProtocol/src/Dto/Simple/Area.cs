namespace Torderia.Messaging.Protocol.Dto.Simple
{
    /// <summary>
    /// A circle on the ground plane.
    /// </summary>
    public struct Area
    {
        public static readonly Area Zero = new Area(Vector2.Zero, 0);

        public readonly Vector2 Center;
        public readonly float Radius;

        public Area(Vector2 center, float radius)
        {
            Center = center;
            Radius = radius;
        }
    }
}
