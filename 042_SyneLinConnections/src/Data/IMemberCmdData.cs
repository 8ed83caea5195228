/*
 * Contract that exposes one read-only integer, DesignMemberId.
 */
namespace SyneLin.Connections.Data
{
    public interface IMemberCmdData
    {
        int DesignMemberId { get; }
    }
}
