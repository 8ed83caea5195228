using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="PageStream"/> (declared with its field only), given to it as a static extension member: sets the name a property-grid category shows.
	/// </summary>
	internal static class PageStreamHolder
	{
		extension(PageStream)
		{
			internal static void UpdateDirectory(PGCategory category, string displayName)
			{
				category.DisplayName = displayName;
			}
		}
	}
}
