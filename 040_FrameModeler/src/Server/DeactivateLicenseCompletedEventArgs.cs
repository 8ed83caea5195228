using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's DeactivateLicense call hands to DeactivateLicenseCompletedEventHandler when it ends.
	/// </summary>
	public class DeactivateLicenseCompletedEventArgs : AsyncCompletedEventArgs
	{
		public DeactivateLicenseCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
