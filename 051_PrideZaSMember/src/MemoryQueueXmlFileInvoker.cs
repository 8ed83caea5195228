using System;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): runs an action.</summary>
	internal static class MemoryQueueXmlFileInvoker
	{
		internal static void UpdateDirectory(Action action)
		{
			action();
		}
	}
}
