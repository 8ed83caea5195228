using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ViewModels.Utils
{
	/// <summary>
	/// The filter of the model files that the common import reads: the files of every importer.
	/// </summary>
	internal static class ImportedModelFileFilter
	{
		public static readonly IEnumerable<string> SupportedFileExtensions = new[]
		{
			Extensions.Axis, Extensions.MidasCivil, Extensions.MidasGen, Extensions.RFEM + "4", Extensions.RFEM + "5",
			Extensions.Nexis, Extensions.SEN, Extensions.Robot, Extensions.SAP2000,
		};

		/// <summary>
		/// One filter entry that takes every extension given, followed by an entry for all files when
		/// <paramref name="allFiles"/> is set.
		/// </summary>
		public static string CreateOpenFileDialogFilterTextFromExtensions(IEnumerable<string> extensions, bool allFiles)
		{
			string patterns = string.Join(";", extensions.Select(e => "*" + e));
			string filter = Multilanguage.Resources.FilterImportedModel + " (" + patterns + ")|" + patterns;
			return allFiles ? filter + "|" + Multilanguage.Resources.FilterAllFiles + " (*.*)|*.*" : filter;
		}
	}
}
