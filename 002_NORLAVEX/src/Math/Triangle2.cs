using UnityEngine;

namespace NORLAVEX.Math
{
    /// <summary>
    /// A triangle on the ground plane given by its three corners.
    /// </summary>
    public struct Triangle2
    {
        public Triangle2(Vector2 vertice0, Vector2 vertice1, Vector2 vertice2)
        {
            Vertice0 = vertice0;
            Vertice1 = vertice1;
            Vertice2 = vertice2;
        }

        public Vector2 Vertice0 { get; }
        public Vector2 Vertice1 { get; }
        public Vector2 Vertice2 { get; }
    }
}
