/*
 * Produces the next persistent application state for an action. Assign, create and open project
 * actions each return a copy of the incoming state with the action's project reference info
 * ensured on it, and a shared-settings action returns a copy with its settings ensured. Any other
 * action returns the incoming instance itself.
 */
namespace App.Actions {
    using GALVENO.Services.Common;

    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;

    using Redux;


    internal static class AppStateReducer
    {
        internal static AppStatePersistent Reduce(
            AppStatePersistent state,
            IAction action)
        {
            if (action is AssignProjectAction assignProjectAction)
            {
                // Copying before the Ensure call leaves the incoming state untouched, so only the
                // returned copy carries the change.
                AppStatePersistent newState = state.Copy();
                newState.EnsureProjectReferenceInfo(assignProjectAction.ProjectReferenceInfo);
                return newState;
            }
            else if (action is CreateProjectAction createProjectAction)
            {
                AppStatePersistent newState = state.Copy();
                newState.EnsureProjectReferenceInfo(createProjectAction.ProjectReferenceInfo);
                return newState;
            }
            else if (action is OpenProjectAction openProjectAction)
            {
                AppStatePersistent newState = state.Copy();
                newState.EnsureProjectReferenceInfo(openProjectAction.ProjectReferenceInfo);
                return newState;
            }
            else if (action is SetSharedSettingsAction sharedSettingsAction)
            {
                // Same copy-then-ensure pattern as the project branches, but it applies shared
                // settings instead of project reference info.
                AppStatePersistent newState = state.Copy();
                newState.EnsureSharedSettings(sharedSettingsAction.SharedSettings);
                return newState;
            }

            // Returning the same reference signals that nothing changed for unrelated actions.
            return state;
        }
    }
}
