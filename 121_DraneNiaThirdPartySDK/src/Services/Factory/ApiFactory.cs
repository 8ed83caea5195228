/*
 * Wires the SDK's concrete services behind their interfaces. The public methods hand out the
 * integrator, JSON makers and the third-party communicator, while the internal ones build the
 * parts those depend on. Every call creates new instances and nothing is cached. A null logger is
 * replaced by a fresh ApiLogger where it is first needed. The two communicators mirror each other:
 * the third-party side watches for responses and writes commands, and the endpoint side watches
 * for commands and writes responses.
 */
using DraneNia.ThirdParty.SDK.Models.Commands;
using DraneNia.ThirdParty.SDK.Models.Configuration;
using DraneNia.ThirdParty.SDK.Models.Infrastructure;
using DraneNia.ThirdParty.SDK.Services.Communication;
using DraneNia.ThirdParty.SDK.Services.Integration;
using DraneNia.ThirdParty.SDK.Services.Utils;

namespace DraneNia.ThirdParty.SDK.Services.Factory
{
    public static class ApiFactory
    {
        public static IThirdPartySdkIntegrator CreateSdkIntegrator(Infrastructure.IApiLogger logger = null)
        {
            return new ThirdPartySdkIntegrator(logger ?? CreateApiLogger());
        }

        public static Utils.IEasyJsonMaker<ApiConfiguration> CreateJsonMakerConfiguration()
        {
            return CreateJsonMaker<ApiConfiguration>();
        }

        public static Utils.IEasyJsonMaker<ApiResponse> CreateJsonMakerResponse()
        {
            return CreateJsonMaker<ApiResponse>();
        }

        public static Utils.IEasyJsonMaker<TModel> CreateJsonMaker<TModel>() where TModel : class
        {
            return new EasyJsonMaker<TModel>();
        }

        public static IApiCommunicator3RdParty CreateApiCommunicator3RdParty(Infrastructure.IApiLogger logger = null)
        {
            // The logger reaches only the response watcher and its inner folder watcher; the
            // command file writer takes no logger.
            return new ApiCommunicator3RdParty(CreateApiCommandFolderWatcherResponse(logger ?? CreateApiLogger()), CreateApiFileWriterCommand());
        }

        internal static IApiCommunicatorEndPoint CreateApiCommunicatorEndPoint(Infrastructure.IApiLogger logger = null)
        {
            // Mirror of the third-party communicator: it watches for command files and writes
            // response files.
            return new ApiCommunicatorEndPoint(CreateApiCommandFolderWatcherCommand(logger ?? CreateApiLogger()), CreateApiFileWriterResponse());
        }

        internal static IApiCommandFolderWatcher<ApiResponse> CreateApiCommandFolderWatcherResponse(Infrastructure.IApiLogger logger = null)
        {
            // The logger is resolved once so that the watcher and its inner folder watcher share
            // the same instance; passing null down would make each of them build its own
            // ApiLogger.
            var infraLogger = logger ?? CreateApiLogger();
            return new ApiCommandFolderWatcherResponse(CreateFolderWatcher(infraLogger) , CreateUntilConditionWorker() , infraLogger);
        }

        internal static IApiCommandFolderWatcher<ApiCommand> CreateApiCommandFolderWatcherCommand(Infrastructure.IApiLogger logger = null)
        {
            var infraLogger = logger ?? CreateApiLogger();
            return new ApiCommandFolderWatcherCommand(CreateFolderWatcher(infraLogger), CreateUntilConditionWorker(), infraLogger);
        }

        internal static IApiFileWriter<ApiCommand> CreateApiFileWriterCommand()
        {
            // Each writer and watcher gets its own UntilConditionWorker; none is shared between
            // them.
            return new ApiFileWriterCommand(CreateUntilConditionWorker());
        }

        internal static IApiFileWriter<ApiResponse> CreateApiFileWriterResponse()
        {
            return new ApiFileWriterResponse(CreateUntilConditionWorker());
        }

        internal static IApiFolderWatcher CreateFolderWatcher(Infrastructure.IApiLogger logger = null)
        {
            return new ApiFolderWatcher(logger ?? CreateApiLogger());
        }

        internal static IUntilConditionWorker CreateUntilConditionWorker()
        {
            return new UntilConditionWorker();
        }

        internal static Infrastructure.IApiLogger CreateApiLogger()
        {
            return new ApiLogger();
        }
    }
}
