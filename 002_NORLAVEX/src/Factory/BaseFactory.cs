/*
 * Wraps Unity's Object.Instantiate so subclasses can clone either a prototype or a prefab loaded
 * from Resources, optionally under a parent transform.
 */
using UnityEngine;

namespace NORLAVEX.Factory
{
	public abstract class BaseFactory
	{
		protected T Instantiate<T>(T prototype) where T : Object
		{
			return Object.Instantiate(prototype);
		}

		protected T Instantiate<T>(string path) where T : Object
		{
			try
			{
				// Resources.Load returns null for a missing path and Instantiate then throws; the
				// catch logs the path and rethrows.
				return Instantiate(Resources.Load<T>(path));
			}
			catch
			{
				Debug.LogError("Error, no such element = " + path);
				throw;
			}
		}

		protected T Instantiate<T>(T prototype, Transform parent) where T : Object
		{
			return Object.Instantiate(prototype, parent);
		}

		protected T Instantiate<T>(string path, Transform parent) where T : Object
		{
			try
			{
				return Instantiate(Resources.Load<T>(path), parent);
			}
			catch
			{
				Debug.LogError("Error, no such element = " + path);
				throw;
			}
		}
	}
}
