using System.IO;
using System.Xml.Serialization;
using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember.Services
{
	/// <summary>
	/// Writes a member's result summary as the XML that <see cref="SummaryResults.Load"/> reads back
	/// (the project manager's member items show it); the module's save command writes it.
	/// </summary>
	public static class SummaryResultsWriter
	{
		public static void Write(string fileName, SummaryResults summary)
		{
			string directory = Path.GetDirectoryName(fileName);
			if (!string.IsNullOrEmpty(directory))
			{
				Directory.CreateDirectory(directory);
			}

			using (var writer = new StreamWriter(fileName))
			{
				new XmlSerializer(typeof(SummaryResults)).Serialize(writer, summary);
			}
		}
	}
}
