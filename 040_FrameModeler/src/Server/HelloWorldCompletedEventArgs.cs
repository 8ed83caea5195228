using System;
using System.ComponentModel;

namespace FrameModeler.Server
{
	/// <summary>
	/// What the activation web service's HelloWorld call hands to HelloWorldCompletedEventHandler when it ends.
	/// </summary>
	public class HelloWorldCompletedEventArgs : AsyncCompletedEventArgs
	{
		public HelloWorldCompletedEventArgs(Exception error, bool cancelled, object userState) : base(error, cancelled, userState)
		{
		}
	}
}
