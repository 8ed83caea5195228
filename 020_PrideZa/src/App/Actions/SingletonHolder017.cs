using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The id of the input model's active substructure.
	/// </summary>
	internal static class SingletonHolder017
	{
		internal static int Invoke(InputModel inputModel) => inputModel.GetSubStructure().Id;
	}
}
