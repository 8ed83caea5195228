using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Sets the configuration's module list.</summary>
	internal static class OptionsDesigner
	{
		internal static void UpdateDirectory(MemoryEventArgs config, List<int> value)
		{
			config.CModules = value;
		}
	}
}
