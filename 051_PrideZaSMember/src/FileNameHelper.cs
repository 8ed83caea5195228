using System.IO;
using CI.Common;

namespace PrideZa.SMember
{
	/// <summary>
	/// The member model's files in its project: the model's folder (named after the model, in the
	/// project's folder, where the module writes its picture) and its result summary (the XML that
	/// SummaryResults.Load reads back, in the model folder's summary folder).
	/// </summary>
	public static class FileNameHelper
	{
		public static string CombinePath(string projectFolder, string modelName)
		{
			return Path.Combine(projectFolder, modelName);
		}

		/// <summary>
		/// With createDirectory set, the summary's folder is made when it is missing.
		/// </summary>
		public static string GetSummaryFilePath(string projectFolder, string modelName, bool createDirectory)
		{
			string directory = Path.Combine(CombinePath(projectFolder, modelName), DefaultFileNames.SummaryDirectory);
			if (createDirectory)
			{
				Directory.CreateDirectory(directory);
			}

			return Path.Combine(directory, modelName + ".xml");
		}
	}
}
