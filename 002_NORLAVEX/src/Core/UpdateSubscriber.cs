using System;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Core
{
	/// <summary>
	/// Hands the scene's frame ticks on to plain objects: UpdateEvent each frame with its delta,
	/// FixedUpdateEvent each fixed step with the fixed delta.
	/// </summary>
	public sealed class UpdateSubscriber : IUpdateSubscriber, ITickable, IFixedTickable
	{
		public event Action<float> FixedUpdateEvent;

		public event Action<float> UpdateEvent;

		public void Tick()
		{
			UpdateEvent?.Invoke(Time.deltaTime);
		}

		public void FixedTick()
		{
			FixedUpdateEvent?.Invoke(Time.fixedDeltaTime);
		}
	}
}
