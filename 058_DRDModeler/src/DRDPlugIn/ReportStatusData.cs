using System.Runtime.Serialization;
using SyneLin.Common;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The kind of report that the DRD editor's report task asks for.
	/// </summary>
	[DataContract]
	public class ReportStatusData
	{
		[DataMember]
		public TypeReport TypeReport { get; set; }
	}
}
