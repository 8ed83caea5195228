using System.Resources;
using PrideZa.Translation;

namespace PrideZa.Idea
{
	/// <summary>
	/// The texts of the launcher's open-file dialog (a missing text comes back as its key).
	/// </summary>
	internal static class OpenDialog
	{
		private static readonly ResourceManager resourceManager = new KeyResourceManager("PrideZa.Idea.OpenDialog", typeof(OpenDialog).Assembly);

		/// <summary>
		/// Format with the file's name as {0}.
		/// </summary>
		public static string FileNotFoundMessage => resourceManager.GetString(nameof(FileNotFoundMessage));
	}
}
