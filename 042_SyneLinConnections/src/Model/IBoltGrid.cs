/*
 * Extends the fastener-grid contract with a read-only BoltShearType called ApplyInteractionBolt.
 */
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    public interface IBoltGrid : IFastenerGrid
    {
        BoltShearType ApplyInteractionBolt { get; }
    }
}
