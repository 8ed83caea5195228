/*
 * Exposes one message handler per log level: Debug, Info and Error.
 */
namespace DraneNia.ThirdParty.SDK.Services.Infrastructure {

    public interface IApiLogger {
        LogEventHandler Debug { get; }
        LogEventHandler Info { get; }
        LogEventHandler Error { get; }
    }

    public delegate void LogEventHandler(string message);
}
