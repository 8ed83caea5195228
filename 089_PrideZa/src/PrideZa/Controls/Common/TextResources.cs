using System.Resources;
using PrideZa.Translation;

namespace PrideZa.Controls.Common
{
	/// <summary>
	/// The launcher's localized texts, looked up by key. The string tables are not in the tree, so a
	/// text comes back as its key.
	/// </summary>
	public class TextResources
	{
		public const string Status_SSP_Only = nameof(Status_SSP_Only);
		public const string Status_NoLicense = nameof(Status_NoLicense);
		public const string Status_Expired = nameof(Status_Expired);
		public const string Status_Restricted = nameof(Status_Restricted);
		public const string LicenseManagerFile = nameof(LicenseManagerFile);

		private static readonly ResourceManager resourceManager = new KeyResourceManager("PrideZa.Controls.Common.TextResources", typeof(TextResources).Assembly);

		/// <summary>
		/// The text of a key in the current language.
		/// </summary>
		public string Get(string key)
		{
			return resourceManager.GetString(key);
		}

		/// <summary>
		/// Keys of the texts that the launcher's log lines name.
		/// </summary>
		public static class CommonKeys
		{
			public const string PrideZa = nameof(PrideZa);
			public const string Window = nameof(Window);
			public const string Minimize = nameof(Minimize);
			public const string Menu = nameof(Menu);
			public const string About = nameof(About);
			public const string Options = nameof(Options);
		}
	}
}
