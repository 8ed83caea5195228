using System;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// A basic interface for different handling of setting configuration options.
	/// </summary>
	public interface IConfigurationSetter : IDisposable
	{
		/// <summary>
		/// License server version 2 configuration options
		/// </summary>
		IConfigurationOptionsV2 ConfigurationOptions { get; }

		/// <summary>
		/// Saves <see cref="ConfigurationOptions"/> into persistent storage.
		/// </summary>
		void Save();
	}
}
