/*
 * Holds one networked player's id, fixed at construction, plus settable last position, start
 * position and move direction vectors.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Developer
{
    public class NetworkPlayerStats
    {
        public NetworkPlayerStats(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
        public Vector3 LastPosition { get; set; }
        public Vector3 StartPosition { get; set; }
        public Vector3 MoveDirection { get; set; }
    }
}
