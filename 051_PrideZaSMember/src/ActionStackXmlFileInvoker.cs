using PrideZa.Structure;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the kind of structure model presented.</summary>
	internal static class ActionStackXmlFileInvoker
	{
		internal static StructureModelType UpdateDirectory(IPresentationData source)
		{
			return source.ModelType;
		}
	}
}
