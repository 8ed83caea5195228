/*
 * Acts as the public entry point for a third-party client: Init takes a configuration file path, a
 * response callback and a project-switch callback and returns an ApiConfiguration. The named
 * Execute methods mirror the six ApiCommandType members, and Execute(ApiCommand) takes a prebuilt
 * command. The integrator is IDisposable.
 */
using System;
using DraneNia.ThirdParty.SDK.Models.Commands;
using DraneNia.ThirdParty.SDK.Models.Configuration;
using DraneNia.ThirdParty.SDK.Models.Infrastructure;

namespace DraneNia.ThirdParty.SDK.Services.Integration {
    public interface IThirdPartySdkIntegrator: IDisposable {

        ApiConfiguration Init(string userConfigPath, Action<ApiResponse> userCallBack, Action<ProjectSwitchContext> userProjectSwitchCallBack);

        void ExecuteRequestBackUpFolder();

        void ExecuteReadAllSaf(ApiFileInfo fileInfo, ApiResultSetting resultSetting);

        void ExecuteReadEndPointSelectionSaf(ApiFileInfo fileInfo, ApiResultSetting resultSetting, ApiExportSetting exportSetting);

        void ExecuteReadThirdPartySelectionSaf(ApiFileInfo fileInfo, ApiSelection selection, ApiResultSetting resultSetting, ApiExportSetting exportSetting);

        void ExecuteWriteSafAll(ApiFileInfo fileInfo);

        void ExecuteWriteSafSelection(ApiFileInfo fileInfo);

        void Execute(ApiCommand command);

        string ActualProjectBackUpFolder { get; }
    }
}
