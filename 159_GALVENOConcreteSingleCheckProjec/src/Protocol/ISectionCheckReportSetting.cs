using System;
using System.Collections.Generic;

namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// How one check of a section is written in the report: its pictures and their size, and
	/// whether its explanations, nonconformities and detailed results are printed.
	/// </summary>
	public interface ISectionCheckReportSetting : ICloneable
	{
		/// <summary>Gets or sets whether the explanation of the check is printed.</summary>
		bool ResultExplanation { get; set; }

		/// <summary>Gets or sets whether the nonconformities of the check are printed.</summary>
		bool ResultNonconformity { get; set; }

		/// <summary>Gets whether the check has pictures to print.</summary>
		bool ResultPictures { get; }

		/// <summary>Gets or sets whether the check offers detailed results in its points.</summary>
		bool DetailedResultsInCheck { get; set; }

		/// <summary>Gets or sets which detailed results in the points are printed.</summary>
		DetailedResultInPoint DetailedResults { get; set; }

		/// <summary>Gets or sets the width of the pictures.</summary>
		int PictureWidth { get; set; }

		/// <summary>Gets or sets the height of the pictures.</summary>
		int PictureHeight { get; set; }

		/// <summary>Gets the pictures of the check.</summary>
		List<SectionCheckReportPicture> PictureList { get; }
	}
}
