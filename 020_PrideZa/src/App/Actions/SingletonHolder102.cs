using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.States;

namespace App.Actions
{
	/// <summary>
	/// The active substructure of the input model.
	/// </summary>
	internal static class SingletonHolder102
	{
		internal static ISubStructure Invoke(InputModel inputModel) => inputModel.GetSubStructure();
		internal static ISubStructure Call(InputModel inputModel) => inputModel.GetSubStructure();
	}
}
