using SyneLin.Common;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: tells whether a setting has a unit.</summary>
	internal static class StubSerializer
	{
		internal static bool UpdateDirectory(ref TypeUnit? unit)
		{
			return unit.HasValue;
		}
	}
}
