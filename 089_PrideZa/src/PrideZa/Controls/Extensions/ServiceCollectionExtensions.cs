using Microsoft.Extensions.DependencyInjection;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.AppErrorHandler.Services;
using PrideZa.Controls.Common;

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
	}
}
