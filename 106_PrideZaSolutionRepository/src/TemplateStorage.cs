using System;
using System.IO;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// The connection templates shipped as files in the design sets' folder.
	/// </summary>
	public class TemplateStorage
	{
		private readonly string folderPath;

		public TemplateStorage(string folderPath)
		{
			this.folderPath = folderPath;
		}

		/// <summary>
		/// The template file's content in Base64, as design items carry their templates; null when
		/// the folder holds no file of that name.
		/// </summary>
		public string GetTemplate(string templateName)
		{
			if (string.IsNullOrEmpty(templateName) || templateName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				return null;
			}

			string path = Path.Combine(this.folderPath, templateName);
			return File.Exists(path) ? Convert.ToBase64String(File.ReadAllBytes(path)) : null;
		}
	}
}
