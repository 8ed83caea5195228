using System.Resources;
using PrideZa.Translation;

namespace PrideZa.SMemberApp
{
	/// <summary>
	/// The texts the app shows for its exit codes (a resource class). Its .resx is not in the
	/// tree, so a text comes back as its key.
	/// </summary>
	public static class ApplicationExitCodes
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new KeyResourceManager("PrideZa.SMemberApp.ApplicationExitCodes", typeof(ApplicationExitCodes).Assembly);
	}
}
