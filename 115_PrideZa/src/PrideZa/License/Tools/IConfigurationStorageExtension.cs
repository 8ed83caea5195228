using System;
using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// The licence configuration's storage under the names that 115's licence classes call it by.
	/// </summary>
	public static class IConfigurationStorageExtension
	{
		extension(IConfigurationStorage configurationStorage)
		{
			/// <summary>
			/// The stored configuration, read anew each time (<see cref="IConfigurationStorage.LoadConfigurationOptions"/>).
			/// </summary>
			public IConfigurationOptionsV2 ConfigurationOptions => configurationStorage.LoadConfigurationOptions();
		}

		/// <summary>
		/// The stored configuration (<see cref="IConfigurationStorage.LoadConfigurationOptions"/>).
		/// </summary>
		public static IConfigurationOptionsV2 GetConfiguration(this IConfigurationStorage configurationStorage)
		{
			return configurationStorage.LoadConfigurationOptions();
		}

		/// <summary>
		/// Runs the action on the stored configuration and stores what it changed (<see cref="IConfigurationStorage.SaveConfigurationAsync"/>).
		/// </summary>
		public static Task GetConfigurationAndInvokeFuncAsync(this IConfigurationStorage configurationStorage, Func<IConfigurationOptionsV2, Task> optionsActionAsync)
		{
			return configurationStorage.SaveConfigurationAsync(optionsActionAsync);
		}
	}
}
