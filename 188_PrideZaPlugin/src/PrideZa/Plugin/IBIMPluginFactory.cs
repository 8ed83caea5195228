namespace PrideZa.Plugin
{
	/// <summary>
	/// Made by a link: creates its <see cref="IApplicationBIM"/> and names the program and the
	/// application to start.
	/// </summary>
	public interface IBIMPluginFactory
	{
		string FeaAppName { get; }

		string PrideZaAppPath { get; }

		IApplicationBIM Create();
	}
}
