using System;
using System.Runtime.Serialization;
using SyneLin.GeometricItems;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A general shape that the editor hands to the service: its polyline (or region) and the
	/// operation and command of the item it belongs to, so that the item's stored shape is not drawn
	/// under the edited one.
	/// </summary>
	[DataContract]
	public class GeneralPolylineData
	{
		[DataMember]
		public Polyline Polyline { get; set; }

		[DataMember]
		public Region Region { get; set; }

		[DataMember]
		public int OperatioId { get; set; }

		[DataMember]
		public Guid CommandId { get; set; }

		/// <summary>The operation id under the spelling some editors use.</summary>
		public int OperationId { get { return OperatioId; } set { OperatioId = value; } }

		/// <summary>Sets the polyline, as some editors call it.</summary>
		public void SetPolyline(Polyline polyline) { Polyline = polyline; }
	}
}
