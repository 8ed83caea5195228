using System.Linq;
using System.Resources;
using PrideZa.Translation;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// Texts shared by the launcher's dialogs (a missing text comes back as its key).
	/// </summary>
	internal static class CommonResourceStrings
	{
		private static readonly ResourceManager resourceManager = new KeyResourceManager("PrideZa.ViewModels.CommonResourceStrings", typeof(CommonResourceStrings).Assembly);

		/// <summary>
		/// The open-file dialog's filter of every project file of the suite's modules.
		/// </summary>
		public static string FilterProject
		{
			get
			{
				string patterns = string.Join(";", new[] { Extensions.Rcs32, Extensions.Rcs64, Extensions.Beam, Extensions.Column, Extensions.Frame, Extensions.Gcss, Extensions.Slab, Extensions.Corbel, Extensions.Detail, Extensions.Connection, Extensions.Bim }.Select(e => "*" + e));
				return resourceManager.GetString(nameof(FilterProject)) + " (" + patterns + ")|" + patterns;
			}
		}
	}
}
