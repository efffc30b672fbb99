namespace Torderia.Messaging.Protocol.Dto.Simple
{
    /// <summary>
    /// A point or direction on the ground plane (the world's x and z).
    /// </summary>
    public struct Vector2
    {
        public static readonly Vector2 Zero = new Vector2(0, 0);

        public readonly float X;
        public readonly float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }
    }
}
