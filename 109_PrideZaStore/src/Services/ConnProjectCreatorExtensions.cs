using GALVENO.StructModel.Structure;
using SyneLin;
using PrideZa.Store.Model;

namespace PrideZa.Store.Services
{
	/// <summary>
	/// The connection project creator's call as the store's create and reset actions make it: a
	/// new connection for the point, not an update of the one it has.
	/// </summary>
	public static class ConnProjectCreatorExtensions
	{
		public static void CreateIdeaConInConnectionPoint(this IConnProjectCreator creator, IIdeaProject project, ContainerStorageImmutable storage, IConnectionPoint connectionPoint)
		{
			creator.CreateIdeaConInConnectionPoint(project, storage, connectionPoint, false);
		}
	}
}
