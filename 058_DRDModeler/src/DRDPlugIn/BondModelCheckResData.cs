using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A bond check of one bar at the step that decides it: the extreme bond stress, the bar's stress and strain there, its end and axial forces, the point, the bar and the geometry it belongs to, and the bar's 1D values (element id, whether it is its extreme).
	/// </summary>
	[DataContract]
	public class BondModelCheckResData : BaseCheckResData
	{
		[DataMember]
		public double TauMax { get; set; }

		[DataMember]
		public double SigmaMax { get; set; }

		[DataMember]
		public double EpsMax { get; set; }

		[DataMember]
		public double SigmaCheck { get; set; }

		[DataMember]
		public double EndForce { get; set; }

		[DataMember]
		public double NForce { get; set; }

		[DataMember]
		public double NForceLim { get; set; }

		[DataMember]
		public double PointX { get; set; }

		[DataMember]
		public double PointY { get; set; }

		[DataMember]
		public int WsGeomDataId { get; set; }

		[DataMember]
		public int WsReinfDataUniqueId { get; set; }

		[DataMember]
		public IList<Tuple<int, bool>> Element1DValues { get; set; }
	}
}
