namespace PrideZa.Plugin
{
	/// <summary>
	/// The program at the other end of a hosting, as its <see cref="IApplicationBIM"/> names it.
	/// </summary>
	public class BIMPluginApplication
	{
		public BIMPluginApplication(string name)
		{
			Name = name;
		}

		/// <summary>The program's name.</summary>
		public string Name { get; }

		/// <summary>What the agent at the other end tells of itself: the program's name.</summary>
		public string AdditionalInfo => Name;

		/// <summary>The program that the client's service links to, or none while no such service is connected.</summary>
		public static BIMPluginApplication Of(object service)
		{
			return service is IApplicationBIM applicationBim ? new BIMPluginApplication(applicationBim.GetApplicationName()) : null;
		}
	}
}
