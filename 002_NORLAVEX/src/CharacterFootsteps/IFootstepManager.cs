/*
 * Accepts footsteps as a world position plus a float angle.
 */
using UnityEngine;

namespace NORLAVEX.CharacterFootsteps
{
	public interface IFootstepManager
	{
		void AddFootstep(Vector3 position, float angle);
    }
}
