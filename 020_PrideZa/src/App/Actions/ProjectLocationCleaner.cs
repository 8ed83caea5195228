/*
 * Deletes the local project segment directory when a model-change, imperfection, results or
 * non-save project action arrives. The path is derived from the location info and CIM session id.
 * Deletion is recursive, and any failure is logged rather than rethrown.
 */
namespace App.Actions {
    using System;
    using System.Diagnostics;
    using CI.DataModel;
    using PrideZa;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.Services;
    using IO = System.IO;
    using PrideZa.Diagnostics;

    using Redux;

    internal static class ProjectLocationCleaner
    {
        private static IIdeaLogger Logger =
            IdeaDiagnostics.GetLogger("SM:ProjectInfoMiddleware", default(LoggerCreationOptions));

        internal static void Process(
            ProjectLocationInfo projectLocationInfo,
            int cimSessionId,
            IAction action)
        {
            // Because && binds tighter than ||, the SaveProjectAction exclusion applies only to
            // the ProjectAction clause.
            if (action is IChangeModelAction ||
                action is UpdateImperfectionAction ||
                action is ResultsAction ||
                action is ProjectAction && !(action is SaveProjectAction))
            {
                CleanProjectLocation(projectLocationInfo, cimSessionId);
            }
        }

        private static void CleanProjectLocation(
            ProjectLocationInfo projectLocationInfo,
            int cimSessionId)
        {
            // With no location info there is no path to resolve, so nothing is deleted.
            if (projectLocationInfo != null)
            {
                string localPath =
                    IPS.ProjectSegmentExt.GetProjectSegmentPath(projectLocationInfo, cimSessionId);
                if (IO.Directory.Exists(localPath))
                {
                    try
                    {
                        // The recursive flag removes the directory's contents too; without it, a
                        // non-empty directory would throw IOException.
                        IO.Directory.Delete(localPath, true);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError($"Cannot set write time to file(open in other program). Path={projectLocationInfo}", ex);
                    }
                }
            }
        }
    }
}
