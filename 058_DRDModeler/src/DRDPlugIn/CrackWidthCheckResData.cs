using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The crack width check at a point of a bar: the short-term, total and long-term widths and their check values, the strains, the concrete and bar values the width is worked out from, the model (SLS model kind by name) and case, and the bar, geometry and result case it belongs to.
	/// </summary>
	[DataContract]
	public class CrackWidthCheckResData : BaseCheckResData
	{
		[DataMember]
		public string CheckReference { get; set; }

		[DataMember]
		public double CalculatedValue { get; set; }

		[DataMember]
		public double LimitationValue { get; set; }

		[DataMember]
		public Point Point { get; set; }

		[DataMember]
		public double Wst { get; set; }

		[DataMember]
		public double Wsttot { get; set; }

		[DataMember]
		public double Wtot { get; set; }

		[DataMember]
		public double WstCheckValue { get; set; }

		[DataMember]
		public double Wlt { get; set; }

		[DataMember]
		public double WltCheckValue { get; set; }

		[DataMember]
		public double ExtremeW { get; set; }

		[DataMember]
		public IList<string> ExtremeValues { get; set; }

		[DataMember]
		public double Epscm { get; set; }

		[DataMember]
		public double Epsm { get; set; }

		[DataMember]
		public double Epss { get; set; }

		[DataMember]
		public double Fctm { get; set; }

		[DataMember]
		public double Ec { get; set; }

		[DataMember]
		public double Sr { get; set; }

		[DataMember]
		public double Fi { get; set; }

		[DataMember]
		public double Roeff { get; set; }

		[DataMember]
		public double Wb { get; set; }

		[DataMember]
		public double Thetar { get; set; }

		[DataMember]
		public double Thetab { get; set; }

		[DataMember]
		public string ModelType { get; set; }

		[DataMember]
		public string CaseName { get; set; }

		[DataMember]
		public int SelReinfUniqueId { get; set; }

		[DataMember]
		public int WsGeomDataId { get; set; }

		[DataMember]
		public int WsReinfDataUniqueId { get; set; }

		[DataMember]
		public int WsResultsCaseUniqueId { get; set; }
	}
}
