namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the project's structural model.</summary>
	internal static class InputStructuralModel
	{
		internal static GALVENO.StructModel.IStructuralModel Invoke(GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			return inputParam.StructuralModel;
		}
	}
}
