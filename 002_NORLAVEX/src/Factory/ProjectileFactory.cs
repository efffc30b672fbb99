/*
 * Declares a BaseFactory subclass with no members of its own.
 */
using NORLAVEX.Battle;
using NORLAVEX.DesignModel;
using NORLAVEX.Pool;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Factory
{
	public class ProjectileFactory : BaseFactory
	{
		
	}
}
