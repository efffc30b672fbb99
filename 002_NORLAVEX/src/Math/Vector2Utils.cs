/*
 * 2D geometry helpers on the ground plane (x and z), including a test for whether a point lies in
 * a triangle.
 */
using UnityEngine;

namespace NORLAVEX.Math
{
    public class Vector2Utils
    {
        /// <summary>
        /// Drops y: the world x and z become the 2D x and y.
        /// </summary>
        public static Vector2 FromVector3(Vector3 vec) => new Vector2(vec.x, vec.z);

        /// <summary>
        /// 2D cross product of (p1 − p3) and (p2 − p3). Its sign tells which side of the line
        /// through p3 and p2 the point p1 lies on, and zero means p1 is on the line.
        /// </summary>
        public static float Sign(Vector2 p1, Vector2 p2, Vector2 p3)
        {
            return (p1.x - p3.x) * (p2.y - p3.y) - (p2.x - p3.x) * (p1.y - p3.y);
        }

        /// <summary>
        /// Inside when all three edge tests have the same sign, which works for either winding. For
        /// the triangle (0,0), (1,0), (0,1) and the point (0.25,0.25), d1 = 0.25, d2 = 0.5 and d3 =
        /// 0.25, so the result is true. A zero counts as not negative.
        /// </summary>
        public static bool PointInTriangle(Vector2 point, Triangle2 triangle)
        {
            var d1 = Sign(point, triangle.Vertice0, triangle.Vertice1);
            var d2 = Sign(point, triangle.Vertice1, triangle.Vertice2);
            var d3 = Sign(point, triangle.Vertice2, triangle.Vertice0);

            var b1 = d1 < 0.0f;
            var b2 = d2 < 0.0f;
            var b3 = d3 < 0.0f;

            return b1 == b2 && b2 == b3;
        }
    }
}
