using System.Runtime.Serialization;

namespace SyneLin.WsBasicTypes.Report
{
	/// <summary>
	/// One paragraph of a report, named by its id ("RP_ProjectData", ...); a list of them gives the
	/// paragraphs' order.
	/// </summary>
	[DataContract]
	public class ReportParagraph
	{
		/// <summary>Gets or sets the paragraph's id.</summary>
		[DataMember]
		public string ID { get; set; }
	}
}
