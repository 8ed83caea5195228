using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Helpers
{
	/// <summary>
	/// Describes model items in messages: a point by its coordinates (as its tool tip), any other
	/// item by its name, or by its id where it has no name.
	/// </summary>
	public static class ModelItemDescriptionHelper
	{
		/// <summary>Gets the text that names the item in a message; empty for no item.</summary>
		/// <param name="item">The item.</param>
		/// <param name="pointDetails">How a point is described.</param>
		/// <param name="description">The text put before a point's coordinates.</param>
		public static string ToDescription(this IModelItem item, PointDetails pointDetails = default(PointDetails), string description = null)
		{
			if (item == null)
				return string.Empty;

			if (item is IPoint3D)
				return ToolTipHelper.GetPoint3DToolTip(item, pointDetails, description);

			return string.IsNullOrEmpty(item.Name) ? item.Id.ToString() : item.Name;
		}

		/// <summary>Gets the point that a connection point stands at (its node).</summary>
		/// <param name="connectionPoint">The connection point.</param>
		public static IPoint3D GetPointDetails(this IConnectionPoint connectionPoint)
		{
			return connectionPoint?.Node;
		}
	}
}
