using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's ReactivateLicense call hands to ReactivateLicenseCompletedEventHandler when it ends.
	/// </summary>
	public class ReactivateLicenseCompletedEventArgs : AsyncCompletedEventArgs
	{
		public ReactivateLicenseCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
