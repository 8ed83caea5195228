namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: a new matcher of a support to a point.</summary>
	internal static class Holder033
	{
		internal static PrideZa.AnalysisModelCreatorStructure.StructureAnalysisOperations.SupportPointMatcher InvokeStatic()
		{
			return new PrideZa.AnalysisModelCreatorStructure.StructureAnalysisOperations.SupportPointMatcher();
		}
	}
}
