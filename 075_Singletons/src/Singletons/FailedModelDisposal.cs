namespace Singletons
{
	/// <summary>Holder of 075's start-up program: releases a model that failed to load.</summary>
	internal static class FailedModelDisposal
	{
		internal static void Invoke(GALVENO.StructModel.StructuralModel model)
		{
			model.Dispose();
		}
	}
}
