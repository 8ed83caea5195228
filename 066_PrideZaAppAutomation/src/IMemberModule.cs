using GALVENO.StructModel.Structure;

namespace PrideZa.AppAutomation
{
	/// <summary>
	/// The module that checks the substructures (members) in the member application.
	/// </summary>
	public interface IMemberModule : IModule, ICheckModule<ISubStructure>
	{
	}
}
