using PrideZa;
using SyneLin.WsLibCssService;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the design subcode of the new project's settings.</summary>
	internal static class ViewResolverImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, AmericanSubcode designSubcode)
		{
			settings.DesignSubcode = designSubcode;
		}
	}
}
