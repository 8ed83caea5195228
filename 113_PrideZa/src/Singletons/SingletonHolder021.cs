namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the cache of the segments' points.</summary>
	internal static class SingletonHolder021
	{
		internal static PrideZa.AnalysisModelCreatorStructure.StructureAnalysisOperations.SegmentPointCache InvokeStatic()
		{
			return new PrideZa.AnalysisModelCreatorStructure.StructureAnalysisOperations.SegmentPointCache();
		}
	}
}
