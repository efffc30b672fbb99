/*
 * Camera offset source that is bound to a control strategy and queried for a Vector3.
 */
using System;
using NORLAVEX.Controls;
using UnityEngine;

namespace NORLAVEX.Core.Camera
{
	public interface IOffsetBehaviour : IDisposable
	{
        void ApplyStrategy(IControlStrategy controlStrategy);

		Vector3 GetOffset();
    }
}
