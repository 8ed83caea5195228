using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The deflection check at a point: the short-term, total and long-term deflections (with their x and z parts), the change of deflection and its check, the limit with its expression, the calculation case and the geometry item.
	/// </summary>
	[DataContract]
	public class DeflectionCheckResData : BaseCheckResData
	{
		[DataMember]
		public string DisplayExpression { get; set; }

		[DataMember]
		public string CheckReference { get; set; }

		[DataMember]
		public double CalculatedValue { get; set; }

		[DataMember]
		public double LimitationValue { get; set; }

		[DataMember]
		public double Ust { get; set; }

		[DataMember]
		public double Uxst { get; set; }

		[DataMember]
		public double Uzst { get; set; }

		[DataMember]
		public double Utot { get; set; }

		[DataMember]
		public double Uxtot { get; set; }

		[DataMember]
		public double Uztot { get; set; }

		[DataMember]
		public double Ult { get; set; }

		[DataMember]
		public double Uxlt { get; set; }

		[DataMember]
		public double Uzlt { get; set; }

		[DataMember]
		public double DeltaU { get; set; }

		[DataMember]
		public double DeltaUx { get; set; }

		[DataMember]
		public double DeltaUz { get; set; }

		[DataMember]
		public double DeltaUCheck { get; set; }

		[DataMember]
		public Point Point { get; set; }

		[DataMember]
		public IList<string> ExtremeValues { get; set; }

		[DataMember]
		public int CalculationCaseID { get; set; }

		[DataMember]
		public int WsGeomDataId { get; set; }
	}
}
