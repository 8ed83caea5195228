using System;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A result section of a DRD item: a line through its begin point along its vector, along which
	/// the results are shown.
	/// </summary>
	[DataContract, Serializable, SyneLin.Common.WsDataRecord]
	public class SectionResultSettings
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public double BeginX { get; set; }

		[DataMember]
		public double BeginY { get; set; }

		[DataMember]
		public double VectorX { get; set; }

		[DataMember]
		public double VectorY { get; set; }

		/// <summary>Takes the values of <paramref name="from"/> into this section.</summary>
		public void Copy(SectionResultSettings from)
		{
			Id = from.Id;
			BeginX = from.BeginX;
			BeginY = from.BeginY;
			VectorX = from.VectorX;
			VectorY = from.VectorY;
		}
	}
}
