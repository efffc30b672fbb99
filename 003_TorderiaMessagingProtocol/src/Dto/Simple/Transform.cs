namespace Torderia.Messaging.Protocol.Dto.Simple
{
    /// <summary>
    /// A ground position and a rotation about the vertical axis (yaw).
    /// </summary>
    public struct Transform
    {
        public static readonly Transform Zero = new Transform(Vector2.Zero);

        public readonly Vector2 Position;
        public readonly float Rotation;

        public Transform(Vector2 position, float rotation = 0)
        {
            Position = position;
            Rotation = rotation;
        }
    }
}
