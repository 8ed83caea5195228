using System;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;

namespace DRDModeler.Data
{
	/// <summary>
	/// The project's header as the DRD modeler keeps it: its name, number, author and date, the code
	/// (country, annex, American subcode) and material kind it follows, the report's commentary, and
	/// whether its data came from another application.
	/// </summary>
	[DataContract, Serializable]
	public class ProjectData
	{
		[DataMember]
		public string Name { get; set; } = string.Empty;

		[DataMember]
		public string Description { get; set; } = string.Empty;

		[DataMember]
		public string Number { get; set; } = string.Empty;

		[DataMember]
		public string Author { get; set; } = string.Empty;

		[DataMember]
		public DateTime Date { get; set; } = DateTime.Now;

		[DataMember]
		public CodeType CountryCode { get; set; }

		[DataMember]
		public AnnexType AnnexCode { get; set; }

		[DataMember]
		public AmericanSubcode AmericanSubcode { get; set; }

		[DataMember]
		public MaterialType Material { get; set; }

		[DataMember]
		public string ReportCommentary { get; set; }

		/// <summary>Non-zero when an application wrote the project.</summary>
		[DataMember]
		public int IsApplication { get; set; }

		/// <summary>Non-zero when the project's data came from outside.</summary>
		[DataMember]
		public int IsExternalData { get; set; }

		public void Copy(ProjectData to)
		{
			to.Name = this.Name;
			to.Description = this.Description;
			to.Number = this.Number;
			to.Author = this.Author;
			to.Date = this.Date;
			to.CountryCode = this.CountryCode;
			to.AnnexCode = this.AnnexCode;
			to.AmericanSubcode = this.AmericanSubcode;
			to.Material = this.Material;
			to.ReportCommentary = this.ReportCommentary;
			to.IsApplication = this.IsApplication;
			to.IsExternalData = this.IsExternalData;
		}
	}
}
