/*
 * Implements IApiLogger with no-op handlers by default, so calling Debug, Info or Error before one
 * is assigned does nothing.
 */
using DraneNia.ThirdParty.SDK.Services.Infrastructure;

namespace DraneNia.ThirdParty.SDK.Models.Infrastructure {
    internal class ApiLogger : IApiLogger {
        public LogEventHandler Debug { get; set; } = message => { };
        public LogEventHandler Info { get; set; } = message => { };
        public LogEventHandler Error { get; set; } = message => { };
    }
}
