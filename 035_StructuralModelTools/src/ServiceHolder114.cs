using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): the relative start of a line load on its member.</summary>
	internal static class ServiceHolder114
	{
		internal static double Invoke(ILoadOnLine load)
		{
			return load.RelativeBeginPosition;
		}
	}
}
