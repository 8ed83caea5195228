using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): the member of a connected member.</summary>
	internal static class ValueHolder068
	{
		internal static IMember1D Invoke(IConnectedMember connectedMember)
		{
			return connectedMember.Member as IMember1D;
		}
	}
}
