using PrideZa.Structure.Presentation;
using SyneLin.WsLibCssService;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the material of the presented cross-sections (steel or concrete).</summary>
	internal static class BitmapEventArgsXmlFileInvoker
	{
		internal static MaterialType UpdateDirectory(IPresentationData source)
		{
			return source.AppViewProfile;
		}
	}
}
