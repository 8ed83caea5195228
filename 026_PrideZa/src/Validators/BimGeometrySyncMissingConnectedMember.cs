/*
 * Keeps the current connection point and a matching new ConnectionPoint, and reports that the
 * current one lacks a connected member.
 */
using CI.DataModel;
using GALVENO.UI.Services.Helpers;
using SyneLin.OpenModel.Connection;

using CurrentModelItem = GALVENO.StructModel.Structure.IConnectionPoint;

namespace PrideZa.Validators
{
	internal class BimGeometrySyncMissingConnectedMember : IBimGeometrySyncIssue
	{
		private readonly CurrentModelItem _current;

		private readonly ConnectionPoint _new;

		public BimGeometrySyncMissingConnectedMember(CurrentModelItem currentConnectionPoint, ConnectionPoint newConnectionPoint)
		{
			_current = currentConnectionPoint;
			_new = newConnectionPoint;
		}

		public string GetMessage()
		{
			// The message names the connection and then, in parentheses, the description of its
			// point details.
			return $"Connection {_current.ToDescription()} (in {(_current.GetPointDetails() as IModelItem).ToDescription(default(PointDetails), null)}) is missing connected member";
		}
	}
}
