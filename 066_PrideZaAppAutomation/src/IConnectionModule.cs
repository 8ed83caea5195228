using GALVENO.StructModel.Structure;

namespace PrideZa.AppAutomation
{
	/// <summary>
	/// The module that checks the connections in the connection application.
	/// </summary>
	public interface IConnectionModule : IModule, ICheckModule<IConnectionPoint>
	{
		void RemoveItem(ProjectLocationInfo location, IConnectionPoint cp);
	}
}
