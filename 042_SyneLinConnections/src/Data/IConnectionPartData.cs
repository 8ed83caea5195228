/*
 * Contract for part data with a settable Name and integer OperationId.
 */
namespace SyneLin.Connections.Data
{
    public interface IConnectionPartData
    {
        string Name { get; set; }

        int OperationId { get; set; }
    }
}
