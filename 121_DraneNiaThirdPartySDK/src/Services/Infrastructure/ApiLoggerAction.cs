/*
 * Adapts one string-taking action to IApiLogger by sending Debug, Info and Error messages to it
 * with a level prefix; for example, Info("started") calls the action with "Info: started".
 */
using System;

namespace DraneNia.ThirdParty.SDK.Services.Infrastructure
{
    public class ApiLoggerAction : IApiLogger
    {
        private readonly Action<string> logger;

        public ApiLoggerAction(System.Action<string> loggerIn)
        {
            logger = loggerIn;

            Debug = message => logger($@"Debug: {message}");
            Info = message => logger($@"Info: {message}");
            Error = message => logger($@"Error: {message}");
        }

        public LogEventHandler Debug { get; }
        public LogEventHandler Info { get; }
        public LogEventHandler Error { get; }
    }
}
