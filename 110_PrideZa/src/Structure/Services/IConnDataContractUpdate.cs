using ConModeler.Data;

namespace PrideZa.Structure.Services
{
    /// <summary>
    /// This interface allows to import connection input data from/to storage (e.g. for creating project backup)
    /// </summary>
    public interface IConnDataContractUpdate
    {
        /// <summary>
        /// Reads the connection input stored in the given working directory.
        /// </summary>
        ConDataContract GetConnectionDataContract(string connectionWorkingDir);

        /// <summary>
        /// Writes the given contract back into the connection working directory.
        /// </summary>
        void UpdateConnectionData(string connectionWorkingDir, ConDataContract connectionData);
    }
}
