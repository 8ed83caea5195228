using PrideZa.SMember.ViewModels;
using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): updates a property-grid view model from its model, property by property.</summary>
	internal static class RegistryStream
	{
		internal static void UpdateDirectory(ReduxPropertyGridViewModelBase viewModel, object model, Dictionary<string, string> properties, bool first, bool second)
		{
			// What this stands for is in no file (which values it copies or notifies can't be told from the call).
		}
	}
}
