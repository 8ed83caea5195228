using System.Collections.Generic;
using System.Text;

namespace GALVENO.SteelServiceOne
{
	/// <summary>
	/// The text a filled buffer holds, and the step of an enumeration of the licence object's entries.
	/// </summary>
	internal static class PluginOptions
	{
		internal static string ClonePane(StringBuilder buffer)
		{
			return buffer.ToString();
		}

		internal static bool PublishDrive(IEnumerator<KeyValuePair<int, object>> entries)
		{
			return entries.MoveNext();
		}
	}
}
