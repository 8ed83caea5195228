using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's ActivateLicense call hands to ActivateLicenseCompletedEventHandler when it ends.
	/// </summary>
	public class ActivateLicenseCompletedEventArgs : AsyncCompletedEventArgs
	{
		public ActivateLicenseCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
