namespace PrideZa.Plugin
{
	/// <summary>
	/// Made by a link to reach the application over gRPC: it makes the hosting of the link's
	/// <see cref="IApplicationBIM"/>.
	/// </summary>
	public class GrpcBimHostingFactory
	{
		private readonly IBIMPluginFactory factory;

		private readonly IPluginLogger logger;

		public GrpcBimHostingFactory(IBIMPluginFactory factory, IPluginLogger logger)
		{
			this.factory = factory;
			this.logger = logger;
		}

		public IBIMPluginHosting Create()
		{
			return new GrpcBimPluginHosting(factory, logger);
		}
	}
}
