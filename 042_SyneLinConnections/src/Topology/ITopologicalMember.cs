namespace SyneLin.Connections.Topology
{
    /// <summary>
    /// A member of a joint's topology: its index in the topology and the connected beam it stands for.
    /// </summary>
    public interface ITopologicalMember
    {
        int TopologyIndex { get; }

        IConnectedBeamPosition RelatedBeam { get; }
    }
}
