using System.Resources;
using PrideZa.Translation;

namespace PrideZa.ViewModels.Multilanguage
{
	/// <summary>
	/// The texts of the module starts and the file kinds of the open and import dialogs (a missing text
	/// comes back as its key).
	/// </summary>
	internal static class Resources
	{
		private static readonly ResourceManager resourceManager = new KeyResourceManager("PrideZa.ViewModels.Multilanguage.Resources", typeof(Resources).Assembly);

		public static string messageTitleConnectionFailed => resourceManager.GetString(nameof(messageTitleConnectionFailed));
		public static string FilterRcs => Filter(nameof(FilterRcs), Extensions.Rcs32, Extensions.Rcs64);
		public static string FilterBeam => Filter(nameof(FilterBeam), Extensions.Beam);
		public static string FilterColumn => Filter(nameof(FilterColumn), Extensions.Column);
		public static string FilterFrame => Filter(nameof(FilterFrame), Extensions.Frame);
		public static string FilterGcss => Filter(nameof(FilterGcss), Extensions.Gcss);
		public static string FilterSlab => Filter(nameof(FilterSlab), Extensions.Slab);
		public static string FilterCorbel => Filter(nameof(FilterCorbel), Extensions.Corbel);
		public static string FilterDetail => Filter(nameof(FilterDetail), Extensions.Detail);
		public static string FilterConection => Filter(nameof(FilterConection), Extensions.Connection);
		public static string FilterBim => Filter(nameof(FilterBim), Extensions.Bim);
		public static string FilterAxis => Filter(nameof(FilterAxis), Extensions.Axis);
		public static string FilterMidasCivil => Filter(nameof(FilterMidasCivil), Extensions.MidasCivil);
		public static string FilterMidasGen => Filter(nameof(FilterMidasGen), Extensions.MidasGen);
		public static string FilterNexis32 => Filter(nameof(FilterNexis32), Extensions.Nexis);
		public static string FilterRFEM4 => Filter(nameof(FilterRFEM4), Extensions.RFEM + "4");
		public static string FilterRFEM5 => Filter(nameof(FilterRFEM5), Extensions.RFEM + "5");
		public static string FilterSENexis => Filter(nameof(FilterSENexis), Extensions.SEN);
		public static string FilterSAP2000 => Filter(nameof(FilterSAP2000), Extensions.SAP2000);
		public static string FilterRobot => Filter(nameof(FilterRobot), Extensions.Robot);
		public static string FilterImportedModel => resourceManager.GetString(nameof(FilterImportedModel));
		public static string FilterAllFiles => resourceManager.GetString(nameof(FilterAllFiles));

		/// <summary>
		/// An open-file dialog's filter: the kind's text, then its extensions as patterns.
		/// </summary>
		private static string Filter(string key, params string[] extensions)
		{
			string patterns = string.Join(";", System.Array.ConvertAll(extensions, e => "*" + e));
			return resourceManager.GetString(key) + " (" + patterns + ")|" + patterns;
		}
	}
}
