namespace SyneLin.Connections.SeismicModel
{
	/// <summary>
	/// The seismic data of a connection: made by ConnectionOperations on the first seismic
	/// (dissipative zone) command and handed, the same instance, to every later seismic step of
	/// the connection builder.
	/// </summary>
	public class SeismicModelData
	{
	}
}
