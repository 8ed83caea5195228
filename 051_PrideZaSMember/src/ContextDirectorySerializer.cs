using CI.Common.UnitConverters;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives a converter of strains (the report's nonlinear analysis tables take it for their strains; the project settings put it under TypeUnit.ForcePerUnitLength).</summary>
	internal static class ContextDirectorySerializer
	{
		internal static StrainConverter UpdateDirectory()
		{
			return new StrainConverter();
		}
	}
}
