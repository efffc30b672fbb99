/*
 * Exposes per-frame and fixed-step events, each carrying a float delta.
 */
using System;

namespace NORLAVEX.Core
{
	public interface IUpdateSubscriber
	{
		event System.Action<float> FixedUpdateEvent;

		event System.Action<float> UpdateEvent;
	}
}
