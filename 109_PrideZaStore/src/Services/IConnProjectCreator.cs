/*
 * Creates connection data in a connection point, or updates it. UpdateLoadAction calls it with
 * update set to true after a load change.
 */
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin;
using PrideZa.Store.Model;

namespace PrideZa.Store.Services
{
	public interface IConnProjectCreator
    {
        void CreateIdeaConInConnectionPoint(IIdeaProject project, ContainerStorageImmutable storage, IConnectionPoint connectionPoint, bool update);
    }
}
