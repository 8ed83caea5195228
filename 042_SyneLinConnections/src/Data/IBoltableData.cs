/*
 * Contract for data that exposes a FasteningData through a read-only Fastening property.
 */
namespace SyneLin.Connections.Data
{
    public interface IBoltableData
    {
        FasteningData Fastening { get; }
    }
}
