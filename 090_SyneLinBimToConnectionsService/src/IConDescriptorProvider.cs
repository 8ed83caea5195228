namespace SyneLin.BimToConnections.Service
{
    /// <summary>
    /// Gives the descriptor of a connection point of a structural model, with the connection's name.
    /// </summary>
    public interface IConDescriptorProvider
    {
        bool GetConnectionDescriptor(int connectionId, out ConnectionDescriptor conDescriptor, out string connectionName);
    }
}
