/*
 * Camera scale source that is bound to a control strategy and queried for a float.
 */
using System;
using NORLAVEX.Controls;

namespace NORLAVEX.Core.Camera
{
	public interface IScaleBehaviour : IDisposable
	{
        void ApplyStrategy(IControlStrategy controlStrategy);

		float GetScale();
    }
}
