namespace NORLAVEX.Battle.Safezone
{
    /// <summary>
    /// A circle on the ground plane: Center holds world x and z.
    /// </summary>
    public sealed class SafezoneArea
    {
        public SafezoneArea(Torderia.Messaging.Protocol.Dto.Simple.Vector2 center, float radius)
            : this(new UnityEngine.Vector2(center.X, center.Y), radius)
        {
        }

        public SafezoneArea(UnityEngine.Vector2 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        public UnityEngine.Vector2 Center { get; }

        public float Radius { get; }

        public bool Contains(UnityEngine.Vector2 point)
        {
            return (point - Center).sqrMagnitude <= Radius * Radius;
        }

        /// <summary>
        /// The circle a share of the way from this one to another: 0 gives this, 1 gives other.
        /// </summary>
        public SafezoneArea Lerp(SafezoneArea other, float t)
        {
            return new SafezoneArea(UnityEngine.Vector2.Lerp(Center, other.Center, t),
                UnityEngine.Mathf.Lerp(Radius, other.Radius, t));
        }
    }
}
