/*
 * Builds ApiCommand objects, each made of an ApiCommandIdentification (an ApiCommandType plus the
 * caller's identification), a selection, file info, a result setting and an export setting. Each
 * public Create method fixes one command type. Every part it takes no argument for gets that
 * part's CreateDefault() value, so callers pass only what the command uses. CreateCommandResponse
 * wraps a response info together with the command it answers. The internal
 * CreateThirdPartyReadyApiCommand builds its identification from
 * ApiCommandIdentification.ThirdPartyReadyId() and an empty string instead of from a caller.
 */
using DraneNia.ThirdParty.SDK.Models.Commands;

namespace DraneNia.ThirdParty.SDK.Services.Factory
{
    public static class ApiCommandFactory
    {
        /// <summary>
        /// Takes only the identification; selection, file info, result setting and export setting
        /// are all defaults.
        /// </summary>
        public static ApiCommand CreateRequestBackUpFolder(ApiCommandIdentificationBase identification)
        {
            return new ApiCommand(new ApiCommandIdentification(ApiCommandType.RequestBackUpFolder, identification),
                ApiSelection.CreateDefault(),
                ApiFileInfo.CreateDefault(),
                ApiResultSetting.CreateDefault(),
                ApiExportSetting.CreateDefault());
        }

        /// <summary>
        /// The only method here that takes a caller-supplied ApiSelection; every other one uses
        /// ApiSelection.CreateDefault(). It takes the selection before fileInfo, the same order the
        /// ApiCommand constructor uses.
        /// </summary>
        public static ApiCommand CreateReadSaf3RdPartySelection(ApiCommandIdentificationBase identification, ApiSelection selection , ApiFileInfo fileInfo, ApiResultSetting resultSetting, ApiExportSetting exportSetting)
        {
            return new ApiCommand(new ApiCommandIdentification(ApiCommandType.ReadSaf3RdPartySelection, identification),
                selection,
                fileInfo,
                resultSetting,
                exportSetting);
        }

        public static ApiCommand CreateReadSafEndPointSelection(ApiCommandIdentificationBase identification, ApiFileInfo fileInfo , ApiResultSetting resultSetting, ApiExportSetting exportSetting)
        {
            return new ApiCommand(new ApiCommandIdentification(ApiCommandType.ReadSafEndPointSelection, identification),
                ApiSelection.CreateDefault(),
                fileInfo,
                resultSetting,
                exportSetting);
        }

        /// <summary>
        /// Takes a result setting but no export setting, so the export part is always the default.
        /// </summary>
        public static ApiCommand CreateReadSafAll(ApiCommandIdentificationBase identification, ApiFileInfo fileInfo , ApiResultSetting setting)
        {
            return new ApiCommand(new ApiCommandIdentification(ApiCommandType.ReadSafAll, identification),
                ApiSelection.CreateDefault(),
                fileInfo,
                setting,
                ApiExportSetting.CreateDefault());
        }

        public static ApiCommand CreateWriteSafAll(ApiCommandIdentificationBase identification, ApiFileInfo fileInfo)
        {
            return new ApiCommand(new ApiCommandIdentification(ApiCommandType.WriteSafAll, identification),
                ApiSelection.CreateDefault(),
                fileInfo,
                ApiResultSetting.CreateDefault(),
                ApiExportSetting.CreateDefault());
        }

        /// <summary>
        /// Same shape as CreateWriteSafAll and differs only in command type, so the selection sent
        /// is the default one rather than one supplied by the caller.
        /// </summary>
        public static ApiCommand CreateWriteSafSelection(ApiCommandIdentificationBase identification, ApiFileInfo fileInfo)
        {
            return new ApiCommand(new ApiCommandIdentification(ApiCommandType.WriteSafSelection , identification),
                ApiSelection.CreateDefault(),
                fileInfo,
                ApiResultSetting.CreateDefault(),
                ApiExportSetting.CreateDefault());
        }

        /// <summary>
        /// Pairs the response info with the command it answers.
        /// </summary>
        public static ApiResponse CreateCommandResponse(ApiResponseInfo info , ApiCommand source)
        {
            return new ApiResponse(info , source);
        }

        /// <summary>
        /// Internal only: the identification comes from ThirdPartyReadyId() with an empty second
        /// string rather than from a caller, and the type used is ReadSafEndPointSelection.
        /// </summary>
        internal static ApiCommand CreateThirdPartyReadyApiCommand()
        {
            return new ApiCommand(new ApiCommandIdentification(ApiCommandType.ReadSafEndPointSelection , ApiCommandIdentification.ThirdPartyReadyId(),string.Empty),
                ApiSelection.CreateDefault(),
                ApiFileInfo.CreateDefault(),
                ApiResultSetting.CreateDefault(),
                ApiExportSetting.CreateDefault());
        }
    }
}
