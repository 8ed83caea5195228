using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Sets the configuration's key.</summary>
	internal static class FunctionToken
	{
		internal static void UpdateDirectory(MemoryEventArgs config, string value)
		{
			config.Key = value;
		}
	}
}
