/*
 * Tracks four kinds of id: plate, weld, concrete block and connector. Each kind has a read-only
 * Last property and a Get method that returns an integer.
 */
namespace SyneLin.Connections.Model
{
    public interface IConnectionIdRepository
    {
        int LastUniquePlateId { get; }

        int LastUniqueWeldId { get; }

        int LastConcreteBlockId { get; }

        int LastUniqueConnectorId { get; }

        int GetUniquePlateId();

        int GetUniqueWeldId();

        int GetUniqueConcreteBlockId();

        int GetUniqueConnectorId();
    }
}
