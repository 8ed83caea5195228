/*
 * Records a connection point, a member and the node point the member is now connected at. It
 * builds a message that compares that new position with the connection's own point details.
 */
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Helpers;

namespace PrideZa.Validators
{
	internal class BimGeometrySyncDifferentNode : IBimGeometrySyncIssue
	{
		private readonly IConnectionPoint connectionPoint;

		private readonly IMember1D currentMember;

		private readonly IPoint3D currentPoint;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="connectionPoint">Checking connection point</param>
		/// <param name="currentMember">Checking member</param>
		/// <param name="currentPoint">Connected node point</param>
		public BimGeometrySyncDifferentNode(IConnectionPoint connectionPoint, IMember1D currentMember,
			IPoint3D currentPoint)
		{
			this.connectionPoint = connectionPoint;
			this.currentMember = currentMember;
			this.currentPoint = currentPoint;
		}

		public string GetMessage()
		{
			var newPointName = string.Empty;
			// Only a point that is also a model item gets a name; any other point leaves
			// newPointName empty, so nothing appears before the slash.
			if (currentPoint is IModelItem nodeModelItem)
				newPointName = nodeModelItem.ToDescription();

			// The format is the new point name, a slash, then the description of the connection's
			// stored point details.
			return
				$"Connection {connectionPoint.ToDescription()} has different position {newPointName}/{(connectionPoint.GetPointDetails() as IModelItem).ToDescription(default(PointDetails), null)}";
		}
	}
}
