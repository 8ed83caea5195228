using System.Windows;
using CI.GraphicModel;

namespace PrideZa.EyeshotTools.Selection
{
	/// <summary>
	/// Decides which of the entities under the cursor of the 3D scene a click picks.
	/// </summary>
	public interface ISelectionPriority
	{
		/// <summary>
		/// The indexes (into the viewport's entities) of the entities picked at <paramref name="mousePos"/>.
		/// </summary>
		int[] GetEntitiesUnderMouseCursor(IViewport viewport, Point mousePos);
	}
}
