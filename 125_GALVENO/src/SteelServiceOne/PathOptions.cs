using System.Text;

namespace GALVENO.SteelServiceOne
{
	/// <summary>
	/// The text a filled buffer holds.
	/// </summary>
	internal static class PathOptions
	{
		internal static string SearchProcess(StringBuilder buffer)
		{
			return buffer.ToString();
		}
	}
}
