/*
 * Closes the current project: for each subfolder of the project's temp folder, copies its
 * telemetry file, if there is one, into a folder of the same name under the working folder. It
 * then disposes the result providers and storages held in the state, disposes the connection
 * control service and the project when a project is loaded, and resets the state history. The
 * returned empty state replaces the old one, whose resources are now disposed.
 */
using System.IO;
using CI.Common.Store.History;
using CI.ProjectData;
using SyneLin;
using PrideZa.Diagnostics;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Results;
using PrideZa.Structure.Results.Extensions;

namespace PrideZa.SMemberStore.Actions
{
    public sealed class CloseProjectAction : ProjectAction
    {
        private readonly IConnControlServiceMember _connControlService;
        private readonly IStateHistory<SMemberState> _stateHistory;

        public CloseProjectAction(
            IStateHistory<SMemberState> stateHistory,
            IConnControlServiceMember connControlService
            )
        {
            this._stateHistory = stateHistory;
            this._connControlService = connControlService;
        }

        internal SMemberState ReleaseProjectResources(SMemberState state)
        {
            // Null when there is no project or location info, in which case no telemetry is
            // copied.
            string tempFolderPath = state.IdeaProject?.ProjectLocationInfo?.TempFolderPath;
            if (tempFolderPath != null)
            {
                string tempFolder = state.IdeaProject?.ProjectLocationInfo?.TempFolderPath;
                foreach (string tempDir in Directory.EnumerateDirectories(tempFolder))
                {
                    // A temp subfolder such as Temp/MemberA maps to WorkingFolder/MemberA; only
                    // the last path segment is kept.
                    string targetFolder = System.IO.Path.Combine(state.IdeaProject.ProjectLocationInfo.WorkingFolderPath, System.IO.Path.GetFileName(tempDir));
                    string pathTelemetryFile = System.IO.Path.Combine(tempDir, ProjItemsTelemetryStorage.TelemetryFileName);
                    if (File.Exists(pathTelemetryFile))
                    {
                        // Only subfolders that hold a telemetry file get a matching folder under
                        // the working folder.
                        if (!Directory.Exists(targetFolder))
                        {
                            DirectoryInfo directoryInfoExec = Directory.CreateDirectory(targetFolder);
                        }

                        // Overwrite is on, so an earlier copy in the working folder is replaced.
                        File.Copy(pathTelemetryFile, System.IO.Path.Combine(targetFolder, ProjItemsTelemetryStorage.TelemetryFileName), true);
                    }
                }
            }

            // Each provider is disposed only when every link in its chain is non-null.
            state.ResultsData?.FemResults?.CBDynProvider?.Dispose();
            state.ResultsData?.FemResults?.DecksProvider?.Dispose();
            state.ResultsData?.FemResults?.LocalEffectsProvider?.Dispose();
            state.ResultsData?.FemResults?.SectionInternalForcesProvider?.Dispose();

            state.ResultsData?.SMemberCheckResults?.GetCheckResultStorage()?.Dispose();
            state.ResultsData?.RcsResults?.Dispose();

            // The connection control service is disposed only when a project is loaded.
            if (state.IdeaProject != null)
            {
                _connControlService?.Dispose();
                state.IdeaProject.Dispose();
            }

            // The history is cleared after the resources are released.
            _stateHistory?.Reset();

            return SMemberState.GetEmptyState();
        }
    }
}
