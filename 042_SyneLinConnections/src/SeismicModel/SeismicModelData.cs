namespace SyneLin.Connections.SeismicModel
{
    /// <summary>
    /// The seismic data of a connection: ConnectionOperations makes it on the first seismic command
    /// and hands it to every later one (ConnectionBuilder's seismic ExecuteStep); no line reads a
    /// member of it.
    /// </summary>
    public class SeismicModelData
    {
    }
}
