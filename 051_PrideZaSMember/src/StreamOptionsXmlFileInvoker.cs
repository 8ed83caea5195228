using CI.DataModel;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the container storage of the presented project.</summary>
	internal static class StreamOptionsXmlFileInvoker
	{
		internal static IContainerStorage UpdateDirectory(IPresentationData source)
		{
			return source.Storage;
		}
	}
}
