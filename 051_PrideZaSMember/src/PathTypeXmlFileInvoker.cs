using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the id of the presented substructure.</summary>
	internal static class PathTypeXmlFileInvoker
	{
		internal static int UpdateDirectory(IPresentationData source)
		{
			return source.CurrentSubStructureId;
		}
	}
}
