/*
 * Ties a named member's theoretical and Euler-Bernoulli 1D members and its connected beam to its
 * theoretical begin and end nodes and to its begin and end connection nodes.
 */
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
    public interface IMemberModel
    {
        string Name { get; set; }

        IMember1D TheoreticalMember { get; set; }

        IMember1D MemberEB { get; set; }

        IConnectedBeam Member { get; set; }

        IEulerBernoulliNode TheoreticalBegin { get; set; }

        IEulerBernoulliNode TheoreticalEnd { get; set; }

        IConnectionNode BeginConnection { get; set; }

        IConnectionNode EndConnection { get; set; }
    }
}
