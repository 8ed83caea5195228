using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's CheckRegName call hands to CheckRegNameCompletedEventHandler when it ends.
	/// </summary>
	public class CheckRegNameCompletedEventArgs : AsyncCompletedEventArgs
	{
		public CheckRegNameCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
