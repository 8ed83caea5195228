using CI.Common.UnitConverters;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the converter of the geometry's lengths.</summary>
	internal static class DatabaseService
	{
		internal static GLConverter UpdateDirectory()
		{
			return GLConverter.Instance;
		}
	}
}
