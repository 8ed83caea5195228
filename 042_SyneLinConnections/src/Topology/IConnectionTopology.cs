using System.Collections.Generic;

namespace SyneLin.Connections.Topology
{
    /// <summary>
    /// The topology of a joint: its code (a template is found by "ConTopo_" and this code) and its
    /// members, in the topology's order or all of them.
    /// </summary>
    public interface IConnectionTopology
    {
        ulong TopologyCode { get; }

        IEnumerable<ITopologicalMember> GetOrderedMembers();

        IEnumerable<ITopologicalMember> GetOrderedMembers(bool option);

        IEnumerable<ITopologicalMember> AllMembers(bool option);
    }
}
