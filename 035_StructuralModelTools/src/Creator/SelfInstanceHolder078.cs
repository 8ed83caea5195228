namespace StructuralModelTools.Creator
{
	/// <summary>A holder of the open model's section creator (ObjectsFactory.CreatorCrossSectionParameter): runs first, before the section is read.</summary>
	internal static class SelfInstanceHolder078
	{
		internal static void Invoke(object first, object second)
		{
			// What this call stands for is in no file (the holder takes nothing and gives nothing).
		}
	}
}
