using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): sets whether a property-grid row can be written.</summary>
	internal static class DialogType
	{
		internal static void UpdateDirectory(IPropertyGridItem item, bool canWrite)
		{
			item.CanWrite = canWrite;
		}
	}
}
