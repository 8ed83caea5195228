using SyneLin.WsLibCssService;
using System;
using System.Runtime.Serialization;

namespace ConModeler.Data
{
	/// <summary>
	/// The project part of a connection project file: names, author, date and the design code.
	/// </summary>
	[DataContract]
	public class ProjectData
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Number { get; set; }

		[DataMember]
		public string Author { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public DateTime Date { get; set; }

		[DataMember]
		public CodeType CountryCode { get; set; }

		[DataMember]
		public AmericanSubcode AmericanSubcode { get; set; }

		[DataMember]
		public string ReportCommentary { get; set; } = string.Empty;
	}
}
