using System.Resources;
using PrideZa.Translation;

namespace PrideZa.Controls
{
	/// <summary>
	/// The texts of the launcher's own controls (a missing text comes back as its key).
	/// </summary>
	internal static class LibResources
	{
		private static readonly ResourceManager resourceManager = new KeyResourceManager("PrideZa.Controls.LibResources", typeof(LibResources).Assembly);

		public static string ALI_txtBrowse => resourceManager.GetString(nameof(ALI_txtBrowse));
		public static string ALI_txtReset => resourceManager.GetString(nameof(ALI_txtReset));
		public static string WRN_LibReloadRequired => resourceManager.GetString(nameof(WRN_LibReloadRequired));
		public static string ELB_txtOk => resourceManager.GetString(nameof(ELB_txtOk));
		public static string ELM_txtCancel => resourceManager.GetString(nameof(ELM_txtCancel));
		public static string YesButtonTitle => resourceManager.GetString(nameof(YesButtonTitle));
		public static string NoButtonTitle => resourceManager.GetString(nameof(NoButtonTitle));
	}
}
