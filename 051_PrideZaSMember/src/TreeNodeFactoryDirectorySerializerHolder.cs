using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="TreeNodeFactoryDirectorySerializer"/> (declared in SerializeExtensions.cs with its field only), given to it as a
	/// static extension member: makes a report's chapter header.
	/// </summary>
	internal static class TreeNodeFactoryDirectorySerializerHolder
	{
		extension(TreeNodeFactoryDirectorySerializer)
		{
			internal static ChapterHeader UpdateDirectory()
			{
				return new ChapterHeader();
			}
		}
	}
}
