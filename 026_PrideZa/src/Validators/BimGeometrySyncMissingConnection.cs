/*
 * Reports one connection point as missing, naming it and the place its point details describe.
 */
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Helpers;
using SyneLin.OpenModel.Connection;
using PrideZa.Store.Validators;

namespace PrideZa.Validators
{
	internal class BimGeometrySyncMissingConnection : IBimGeometrySyncIssue
	{
		private readonly IConnectionPoint connectionPoint;

		public BimGeometrySyncMissingConnection(IConnectionPoint connectionPoint)
		{
			this.connectionPoint = connectionPoint;
		}

		public string GetMessage()
		{
			// Point details are described with a default PointDetails value and a null second
			// argument, the same call the other sync issues use.
			return $"Connection {connectionPoint.ToDescription()} is missing in {(connectionPoint.GetPointDetails() as IModelItem).ToDescription(default(PointDetails), null)}";
		}
	}
}
