/*
 * Works on a connection point in place: one call sets its bearing member and the other sets member
 * types.
 */
using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Tools
{
    public interface IConnectionPointConfigurator
    {
        void SetBearingMemberInConnection(IConnectionPoint connectionPoint);

        void SetMemberTypeInConnection(IConnectionPoint connectionPoint);
    }
}
