using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Sets the configuration's licence type.</summary>
	internal static class OutlineDesigner
	{
		internal static void UpdateDirectory(MemoryEventArgs config, int value)
		{
			config.LType = value;
		}
	}
}
