using System.Collections.Generic;
using System.Globalization;

namespace PrideZa.SMember.Services.Report
{
	/// <summary>
	/// Class to create ReportSections instances.
	/// </summary>
	public static class ReportSectionFactory
	{
		#region Public Methods

		/// <summary>
		/// Creates the dictionary with instances of ReportSections and their names.
		/// </summary>
		public static Dictionary<string, ReportSection> Create(CultureInfo culture)
		{
			// Dictionary.Add throws ArgumentException if two section names resolve to the same
			// string, so the four lookups must give distinct names in every culture.
			Dictionary<string, ReportSection> result = new Dictionary<string, ReportSection>();
			result.Add(Page.UpdateDirectory(34602), new AddinEventArgs(culture));
			result.Add(Page.UpdateDirectory(34392), IconOptionsDirectorySerializer.UpdateDirectory(culture));
			// This key comes from the same lookup the settings section uses for its header text.
			result.Add(Page.UpdateDirectory(34460), VectorServiceDirectorySerializer.UpdateDirectory(culture));
			result.Add( Page.UpdateDirectory(34571), new MethodResolver(culture));
			return result;
		}

		#endregion Public Methods
	}
}
