using System.Configuration;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// The configuration file that the open-model services read: the one beside the program
	/// that loaded them.
	/// </summary>
	public static class SvcConfiguration
	{
		private static Configuration configuration;

		/// <summary>Opened on first use and kept.</summary>
		public static Configuration Configuration
		{
			get
			{
				if (configuration == null)
				{
					configuration = ConfigurationManager.OpenExeConfiguration(typeof(SvcConfiguration).Assembly.Location);
				}

				return configuration;
			}
		}
	}
}
