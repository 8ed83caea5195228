/*
 * Determines the current project for each action. Open, assign and create actions return the
 * project carried in their ProjectReferenceInfo, and any other action keeps the current project.
 * When a telemetry service is supplied, all three actions raise a telemetry event for the project
 * and its session. Assign and create also send a program-start event through the service's
 * reporter. A null telemetry service only skips reporting; the returned project is the same.
 */
namespace App.Actions {
    using SyneLin;
    using PrideZa.Diagnostics;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.Services;
    using Redux;


    internal static class ProjectReducer
    {
        public static IIdeaProject Reduce(
            IIdeaProject project,
            IAction action,
            ITelemetryService telemetryService)
        {
            if (action is OpenProjectAction openProjectAction)
            {
                if (telemetryService != null)
                {
                    telemetryService.NewTelemetryEvent(
                        openProjectAction.ProjectReferenceInfo.Project,
                        openProjectAction.ProjectReferenceInfo.CimSessionId);
                }

                // Opening a project raises no program-start event, unlike assign and create.
                return openProjectAction.ProjectReferenceInfo.Project;
            }
            else if (action is AssignProjectAction assignProjectAction)
            {
                if (telemetryService != null)
                {
                    telemetryService.NewTelemetryEvent(
                        assignProjectAction.ProjectReferenceInfo.Project,
                        assignProjectAction.ProjectReferenceInfo.CimSessionId);
                }

                if (telemetryService != null)
                {
                    IProjItemTelemetryReporter telemetryReporter =
                        telemetryService.GetTelemetryReporter();
                    // With no reporter available, the program-start event is skipped and the same
                    // project is returned early.
                    if (telemetryReporter == null)
                    {
                        return assignProjectAction.ProjectReferenceInfo.Project;
                    }

                    // The session id here comes from the action itself, while the telemetry event
                    // above uses the one inside ProjectReferenceInfo. The type argument is the
                    // project's full runtime type name.
                    telemetryReporter.NewProgramStartEvent(
                        assignProjectAction.CimSessionId,
                        ProjectType.Model,
                        assignProjectAction.ProjectReferenceInfo.Project.GetType().ToString());
                }

                return assignProjectAction.ProjectReferenceInfo.Project;
            }
            else if (action is CreateProjectAction createProjectAction)
            {
                if (telemetryService != null)
                {
                    telemetryService.NewTelemetryEvent(
                        createProjectAction.ProjectReferenceInfo.Project,
                        createProjectAction.ProjectReferenceInfo.CimSessionId);
                }

                // Mirrors the assign branch: an event is raised first, then program start is
                // reported when a reporter exists.
                if (telemetryService != null)
                {
                    IProjItemTelemetryReporter telemetryReporter =
                        telemetryService.GetTelemetryReporter();
                    if (telemetryReporter == null)
                    {
                        return createProjectAction.ProjectReferenceInfo.Project;
                    }

                    telemetryReporter.NewProgramStartEvent(
                        createProjectAction.CimSessionId,
                        ProjectType.Model,
                        createProjectAction.ProjectReferenceInfo.Project.GetType().ToString());
                }

                return createProjectAction.ProjectReferenceInfo.Project;
            }

            // Unrelated actions keep the current project reference as it is.
            return project;
        }
    }
}
