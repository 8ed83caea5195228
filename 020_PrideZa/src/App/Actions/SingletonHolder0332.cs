using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The model that the analysis of the input model runs on.
	/// </summary>
	internal static class SingletonHolder0332
	{
		internal static PrideZa.Structure.StructureModelType Invoke(InputModel inputModel) => inputModel.StructureModel;
	}
}
