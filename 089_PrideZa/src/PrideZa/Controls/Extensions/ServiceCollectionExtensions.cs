using Microsoft.Extensions.DependencyInjection;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.AppErrorHandler.Services;
using PrideZa.Controls.Common;
using PrideZa.Diagnostics;

namespace PrideZa.Controls.Extensions
{
	/// <summary>
	/// Registers the launcher's own services.
	/// </summary>
	public static class ServiceCollectionExtensions
	{
		/// <summary>
		/// The texts of the launcher, one table for the whole process.
		/// </summary>
		public static IServiceCollection AddTranslationStaticLocalizer(this IServiceCollection services)
		{
			return services.AddSingleton<TextResources>();
		}

		/// <summary>
		/// The application's error handler, which logs a failure and tells the user.
		/// </summary>
		public static IServiceCollection AddAppErrorHandler(this IServiceCollection services)
		{
			return services.AddSingleton<IErrorHandler>(ErrorHandlerFactory.GetErrorHandlerInstance());
		}

		/// <summary>
		/// The launcher's named logger, as <see cref="IdeaDiagnostics.GetLogger"/> gives it.
		/// </summary>
		public static IIdeaLogger GetIdeaLogger(this IServiceCollection services, string name, LoggerCreationOptions options)
		{
			return IdeaDiagnostics.GetLogger(name, options);
		}
	}
}
