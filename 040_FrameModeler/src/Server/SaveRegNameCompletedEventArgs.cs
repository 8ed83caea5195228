using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's SaveRegName call hands to SaveRegNameCompletedEventHandler when it ends.
	/// </summary>
	public class SaveRegNameCompletedEventArgs : AsyncCompletedEventArgs
	{
		public SaveRegNameCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
