using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Sets the configuration's disabled modules.</summary>
	internal static class StubScope
	{
		internal static void UpdateDirectory(MemoryEventArgs config, List<int> value)
		{
			config.Disabled = value;
		}
	}
}
