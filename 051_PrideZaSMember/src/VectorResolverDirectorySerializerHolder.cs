using PrideZa.ReportTools.ReportBuilder;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="VectorResolverDirectorySerializer"/> (declared in SerializeExtensions.cs with its field only), given to it as a
	/// static extension member: marks in the report where a paragraph (a section named by its paragraph id) starts.
	/// </summary>
	internal static class VectorResolverDirectorySerializerHolder
	{
		extension(VectorResolverDirectorySerializer)
		{
			internal static void UpdateDirectory(IReportBuilder builder, string paragraphId)
			{
				builder.AddParagraphAnchor(paragraphId);
			}
		}
	}
}
