using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A presumption of the calculation, shown beside the results of the check kind it belongs to and, if asked, in the report.
	/// </summary>
	[DataContract]
	public class CalculationPresumptionResData : BaseCheckResData
	{
		[DataMember]
		public CheckSetupData.TypeTable TypeResult { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public bool PresentInResultTable { get; set; }

		[DataMember]
		public bool PresentInReport { get; set; }
	}
}
