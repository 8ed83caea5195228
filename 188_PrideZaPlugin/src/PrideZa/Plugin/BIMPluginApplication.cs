namespace PrideZa.Plugin
{
	/// <summary>
	/// The program at the other end of a hosting, as its <see cref="IApplicationBIM"/> names it.
	/// </summary>
	public class BIMPluginApplication
	{
		private readonly IApplicationBIM service;

		public BIMPluginApplication(string name)
		{
			Name = name;
		}

		private BIMPluginApplication(IApplicationBIM service) : this(service.GetApplicationName())
		{
			this.service = service;
		}

		/// <summary>The program's name.</summary>
		public string Name { get; }

		/// <summary>What the agent at the other end tells of itself: the program's name.</summary>
		public string AdditionalInfo => Name;

		/// <summary>Whether the program is a CAD program (its service tells), not an analysis program.</summary>
		public bool IsCAD() => this.service?.IsCAD() == true;

		/// <summary>The program that the client's service links to, or none while no such service is connected.</summary>
		public static BIMPluginApplication Of(object service)
		{
			return service is IApplicationBIM applicationBim ? new BIMPluginApplication(applicationBim) : null;
		}
	}
}
