/*
 * Implements the third-party side of the SDK. Init reads a JSON configuration, starts the
 * communicator with it and stores the caller's callbacks. The Execute* methods build commands
 * through ApiCommandFactory and hand them to the communicator, and OnNewApiResponse receives each
 * response the communicator reports. Every command carries ActualProjectBackUpFolder, which each
 * response overwrites, so commands are tagged with the backup folder of the latest response. Init
 * must succeed first, because Execute drops commands while config is null.
 */
using System;
using System.IO;
using DraneNia.ThirdParty.SDK.Models.Commands;
using DraneNia.ThirdParty.SDK.Models.Configuration;
using DraneNia.ThirdParty.SDK.Models.Infrastructure;
using DraneNia.ThirdParty.SDK.Services.Factory;
using DraneNia.ThirdParty.SDK.Services.Infrastructure;
using DraneNia.ThirdParty.SDK.Services.Utils;

namespace DraneNia.ThirdParty.SDK.Services.Integration
{
    internal sealed class ThirdPartySdkIntegrator : IThirdPartySdkIntegrator
    {
        private readonly Communication.IApiCommunicator3RdParty communicator;
        private ApiConfiguration config;
        /// <summary>
        /// Starts empty, so commands sent before any response carry an empty backup folder;
        /// OnNewApiResponse rewrites it on each response.
        /// </summary>
        public string ActualProjectBackUpFolder { get; private set; } = string.Empty;
        private readonly IApiLogger logger;
        private Action<ApiResponse> userCallBack;
        private Action<ProjectSwitchContext> userProjectSwitchCallBack;

        internal ThirdPartySdkIntegrator(IApiLogger logger)
        {
            this.logger = logger;
            // ApiFactory gives the communicator its own new ApiLogger, separate from this.logger.
            communicator = ApiFactory.CreateApiCommunicator3RdParty();
        }

        public void Dispose()
        {
            communicator.Dispose();
            config = null;
            userCallBack = null;
            userProjectSwitchCallBack = null;
        }

        public ApiConfiguration Init(string userConfigPath, Action<ApiResponse> userCallbackInput , Action<ProjectSwitchContext> userProjectSwitchCallBackInput )
        {
            // A blank or missing path throws here, before the callbacks are stored; later failures
            // are logged and give null instead.
            if (string.IsNullOrWhiteSpace(userConfigPath) || !File.Exists(userConfigPath))
            {
                throw new FileNotFoundException($"Invalid argument: {userConfigPath}, but expected full path to configuration file.");
            }
            userCallBack = userCallbackInput;
            userProjectSwitchCallBack = userProjectSwitchCallBackInput;
            
            logger.Debug("Init");

            // From here on, any exception from reading the configuration or starting the
            // communicator is logged and turned into a null return with config cleared, so Execute
            // keeps refusing commands.
            try
            {
                var configPath = CheckArguments(userConfigPath);
                if (string.IsNullOrWhiteSpace(configPath))
                {
                    logger.Error("Invalid arguments");
                    return null;
                }

                config = ReadConfiguration(configPath);

                // The communicator reports each response through OnNewApiResponse, which forwards
                // it to the stored user callbacks.
                communicator.Init(config, OnNewApiResponse);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                config = null;
                return null;
            }

            logger.Info("Third party connection started");
            return config;
        }

        public void OnNewApiResponse(ApiResponse response)
        {
            // The context must be built before ActualProjectBackUpFolder is overwritten; otherwise
            // it would receive the new folder twice.
            var switchContext = new ProjectSwitchContext(response.ProjectBackUpFolder, ActualProjectBackUpFolder);
            ActualProjectBackUpFolder = response.ProjectBackUpFolder;
            // An exception from either user callback is logged and goes no further. If the switch
            // callback throws, the response callback is skipped for that response.
            try
            {
                if (switchContext.IsProjectSwitch)
                {
                    userProjectSwitchCallBack?.Invoke(switchContext);
                }

                userCallBack?.Invoke(response);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        public void ExecuteRequestBackUpFolder()
        {
            // Each Execute* method pairs a fixed label with the current ActualProjectBackUpFolder
            // and lets the factory fill in the rest of the command.
            Execute(ApiCommandFactory.CreateRequestBackUpFolder(new ApiCommandIdentificationBase("RequestBackUpFolder", ActualProjectBackUpFolder)));
        }

        public void ExecuteReadAllSaf(ApiFileInfo fileInfo, ApiResultSetting resultSetting)
        {
            Execute(ApiCommandFactory.CreateReadSafAll(new ApiCommandIdentificationBase("ReadAllSaf", ActualProjectBackUpFolder),fileInfo,resultSetting));
        }

        public void ExecuteReadEndPointSelectionSaf(ApiFileInfo fileInfo , ApiResultSetting resultSetting , ApiExportSetting exportSetting)
        {
            Execute(ApiCommandFactory.CreateReadSafEndPointSelection(new ApiCommandIdentificationBase("ReadSafEndPointSelection", ActualProjectBackUpFolder), fileInfo , resultSetting, exportSetting));
        }

        public void ExecuteReadThirdPartySelectionSaf(ApiFileInfo fileInfo, ApiSelection selection, ApiResultSetting resultSetting, ApiExportSetting exportSetting)
        {
            Execute(ApiCommandFactory.CreateReadSaf3RdPartySelection(new ApiCommandIdentificationBase("ReadSaf3RdPartySelection", ActualProjectBackUpFolder), selection, fileInfo, resultSetting, exportSetting));
        }

        public void ExecuteWriteSafAll(ApiFileInfo fileInfo)
        {
            Execute(ApiCommandFactory.CreateWriteSafAll(new ApiCommandIdentificationBase("WriteSafAll", ActualProjectBackUpFolder), fileInfo));
        }

        public void ExecuteWriteSafSelection(ApiFileInfo fileInfo)
        {
            Execute(ApiCommandFactory.CreateWriteSafSelection(new ApiCommandIdentificationBase("WriteSafSelection", ActualProjectBackUpFolder), fileInfo));
        }

        /// <summary>
        /// Commands are dropped with only an error log while config is null, which is the case
        /// before Init, after a failed Init and after Dispose.
        /// </summary>
        public void Execute(ApiCommand command)
        {
            if (config == null)
            {
                logger.Error("Api configuration is invalid !");
                return;
            }
            communicator.Execute(command);
        }

        /// <summary>
        /// Public, and also used by Init. It returns whatever the JSON maker deserializes and logs
        /// it re-serialized at debug level. File and JSON errors propagate to the caller, and Init
        /// catches them.
        /// </summary>
        public ApiConfiguration ReadConfiguration(string path)
        {
            logger.Debug(nameof(ReadConfiguration));
            var jsonMaker = ApiFactory.CreateJsonMakerConfiguration();
            var result = jsonMaker.ReadJson(path);
            logger.Debug(jsonMaker.GetJsonString(result));
            return result;
        }

        /// <summary>
        /// Repeats the path check made at the top of Init, but signals a bad path with an empty
        /// string instead of throwing.
        /// </summary>
        private string CheckArguments(string userConfigPath)
        {
            logger.Debug(nameof(CheckArguments));
            if (string.IsNullOrWhiteSpace(userConfigPath) || !File.Exists(userConfigPath))
            {
                logger.Error($"Invalid argument: {userConfigPath}, but expected full path to configuration file.");
                return string.Empty;
            }
            return userConfigPath;
        }
    }
}
