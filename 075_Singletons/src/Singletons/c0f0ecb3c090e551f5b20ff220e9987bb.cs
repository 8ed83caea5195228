namespace Singletons
{
	/// <summary>Holder of 075's start-up program: releases a model that failed to load.</summary>
	internal static class c0f0ecb3c090e551f5b20ff220e9987bb
	{
		internal static void Invoke(GALVENO.StructModel.StructuralModel model)
		{
			model.Dispose();
		}
	}
}
