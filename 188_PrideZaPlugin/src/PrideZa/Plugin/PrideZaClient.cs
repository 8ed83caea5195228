namespace PrideZa.Plugin
{
	using System.ServiceModel;
	using System.ServiceModel.Channels;

	/// <summary>
	/// The client of a service that another program serves on a pipe.
	/// </summary>
	public class PrideZaClient<T> : ClientBase<T>
		where T : class
	{
		public PrideZaClient(Binding binding, EndpointAddress remoteAddress)
			: base(binding, remoteAddress)
		{
		}

		/// <summary>The other program's service.</summary>
		public T Service => Channel;
	}
}
