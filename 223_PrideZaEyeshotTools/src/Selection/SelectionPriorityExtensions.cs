using System.Windows;
using CI.GraphicModel;

namespace PrideZa.EyeshotTools.Selection
{
	/// <summary>
	/// The selection priority under the name the 3D views call it by.
	/// </summary>
	public static class SelectionPriorityExtensions
	{
		/// <summary>
		/// The indexes of the entities picked at <paramref name="mousePos"/> (see
		/// <see cref="ISelectionPriority.GetEntitiesUnderMouseCursor"/>).
		/// </summary>
		public static int[] EntityUnderMouseCursor(this ISelectionPriority priority, IViewport viewport, Point mousePos)
			=> priority.GetEntitiesUnderMouseCursor(viewport, mousePos);
	}
}
