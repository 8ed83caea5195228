using System;
using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// Interface for configuration storage, basically should be able to do concurrent access at the time
	/// </summary>
	public interface IConfigurationStorage
	{
		/// <summary>
		/// Save configuration in file
		/// </summary>
		/// <param name="optionsActionAsync">Callback function with the configuration options as parameter.</param>
		Task SaveConfigurationAsync(Func<IConfigurationOptionsV2, Task> optionsActionAsync);

		/// <summary>
		/// Load information from configuration file.
		/// </summary>
		IConfigurationOptionsV2 LoadConfigurationOptions();
	}
}
