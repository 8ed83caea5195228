using System.Reflection;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: tells whether two properties differ (a property found or not).</summary>
	internal static class PluginStreamXmlFileInvoker
	{
		internal static bool UpdateDirectory(PropertyInfo left, PropertyInfo right)
		{
			return left != right;
		}
	}
}
