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

		/// <summary>National annex of the Eurocode.</summary>
		[DataMember]
		public AnnexType AnnexCode { get; set; }

		/// <summary>Functionality of the project's connections.</summary>
		[DataMember]
		public ConnectionFunctionality Functionality { get; set; }

		/// <summary>Default material kind of the project.</summary>
		[DataMember]
		public MaterialType Material { get; set; }

		/// <summary>Cross sections and material matrices that came with imported data.</summary>
		[DataMember]
		public int CountOriginalCss { get; set; }

		[DataMember]
		public int CountOriginalMatrix { get; set; }

		/// <summary>Copies every value of one project data onto another.</summary>
		public static void Copy(ProjectData from, ProjectData to)
		{
			to.Name = from.Name;
			to.Number = from.Number;
			to.Author = from.Author;
			to.Description = from.Description;
			to.Date = from.Date;
			to.CountryCode = from.CountryCode;
			to.AmericanSubcode = from.AmericanSubcode;
			to.ReportCommentary = from.ReportCommentary;
			to.AnnexCode = from.AnnexCode;
			to.Functionality = from.Functionality;
			to.Material = from.Material;
			to.CountOriginalCss = from.CountOriginalCss;
			to.CountOriginalMatrix = from.CountOriginalMatrix;
		}
	}
}
