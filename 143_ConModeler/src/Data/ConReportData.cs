using SyneLin.Common;
using System.Runtime.Serialization;

namespace ConModeler.Data
{
	/// <summary>
	/// What the connection app sends its project report service (MainConReport): the project,
	/// the kind of report and the culture to write it in.
	/// </summary>
	[DataContract]
	public class ConReportData
	{
		/// <summary>The project to report on; its ReportSetup says what the report holds.</summary>
		[DataMember]
		public ConDataContract MainData { get; set; }

		[DataMember]
		public TypeReport TypeReport { get; set; }

		/// <summary>The name of the culture the report is written in.</summary>
		[DataMember]
		public string RequiredCulture { get; set; }
	}
}
