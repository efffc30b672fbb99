/*
 * Signal carrying a pincode string and a TimeSpan alongside it.
 */
using System;
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class PincodeInitiateSuccessSignal : ISignalModel
	{
		public string Pincode { get; set; }
		public TimeSpan TimeSpan { get; set; }
	}
}
