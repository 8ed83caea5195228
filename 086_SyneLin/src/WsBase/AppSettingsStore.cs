using System.IO;
using SyneLin.PlugIn.Framework;

namespace SyneLin.WsBase
{
	/// <summary>
	/// Where each product keeps its settings: a folder named after the product in the product's data
	/// folder.
	/// </summary>
	public sealed class AppSettingsStore
	{
		public static AppSettingsStore Instance { get; } = new AppSettingsStore();

		private AppSettingsStore()
		{
		}

		public string GetSettings(string productName)
		{
			return Path.Combine(ApplicationHelper.CurrentContext.DataFolder ?? string.Empty, productName);
		}
	}
}
