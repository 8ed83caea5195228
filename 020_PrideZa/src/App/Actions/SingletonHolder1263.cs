using GALVENO.Services.Common;
using GALVENO.StructModel;

namespace App.Actions
{
	/// <summary>
	/// The structural model that the model store holds.
	/// </summary>
	internal static class SingletonHolder1263
	{
		internal static IStructuralModel Invoke(IServiceInputParam modelStore) => modelStore.StructuralModel;
	}
}
