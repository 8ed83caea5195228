using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Sets whether the configuration uses its module list.</summary>
	internal static class AddinEditor
	{
		internal static void UpdateDirectory(MemoryEventArgs config, bool value)
		{
			config.UseCModules = value;
		}
	}
}
