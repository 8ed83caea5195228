using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="QueueInfoDirectorySerializer"/> (declared in PrideZa.SMember.cs with its field only), given to it as a
	/// static extension member: tells whether the report holds the project settings.
	/// </summary>
	internal static class QueueInfoDirectorySerializerHolder
	{
		extension(QueueInfoDirectorySerializer)
		{
			internal static bool UpdateDirectory(IReportSettings settings)
			{
				return settings.ProjectSettings;
			}
		}
	}
}
