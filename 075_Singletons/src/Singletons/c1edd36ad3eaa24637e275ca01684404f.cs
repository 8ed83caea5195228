namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the project's structural model.</summary>
	internal static class c1edd36ad3eaa24637e275ca01684404f
	{
		internal static GALVENO.StructModel.IStructuralModel c4b4a9b57e2cf43911d0d352e2916ab93(GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			return inputParam.StructuralModel;
		}
	}
}
