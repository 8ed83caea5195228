namespace PrideZa.Plugin
{
	using System;

	/// <summary>
	/// The log that the BIM plug-in hosting and the links write to.
	/// </summary>
	public interface IPluginLogger
	{
		void LogDebug(string message, Exception ex = null);

		void LogInformation(string message, Exception ex = null);

		void LogWarning(string message, Exception ex = null);

		void LogError(string message, Exception ex = null);

		void LogTrace(string message, Exception ex = null);
	}
}
