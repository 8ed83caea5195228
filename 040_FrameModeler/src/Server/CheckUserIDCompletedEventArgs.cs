using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's CheckUserID call hands to CheckUserIDCompletedEventHandler when it ends.
	/// </summary>
	public class CheckUserIDCompletedEventArgs : AsyncCompletedEventArgs
	{
		public CheckUserIDCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
