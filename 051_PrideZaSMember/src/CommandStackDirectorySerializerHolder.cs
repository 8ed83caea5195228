using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="CommandStackDirectorySerializer"/> (declared in Commands.cs with its field only), given to it as a
	/// static extension member: sets the title of a report's chapter header.
	/// </summary>
	internal static class CommandStackDirectorySerializerHolder
	{
		extension(CommandStackDirectorySerializer)
		{
			internal static void UpdateDirectory(ChapterHeader header, string title)
			{
				header.Header = title;
			}
		}
	}
}
