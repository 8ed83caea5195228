using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's ReactivateLicense2 call hands to ReactivateLicense2CompletedEventHandler when it ends.
	/// </summary>
	public class ReactivateLicense2CompletedEventArgs : AsyncCompletedEventArgs
	{
		public ReactivateLicense2CompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
