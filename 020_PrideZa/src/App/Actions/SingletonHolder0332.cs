using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The model that the analysis of the input model runs on.
	/// </summary>
	internal static class SingletonHolder0332
	{
		// What this stands for is in no file: the built InputModel holds 020's own model type (stub, frame, cold), not the analysis model type that this reads.
		internal static PrideZa.Structure.StructureModelType Invoke(InputModel inputModel) => default;
	}
}
