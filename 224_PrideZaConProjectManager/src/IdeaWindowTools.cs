using System.Windows;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// Readies WPF for the project manager's windows inside a host program that is no WPF
    /// application (an analysis program that loads the link as a plug-in).
    /// </summary>
    public static class IdeaWindowTools
    {
        /// <summary>
        /// With createApplication and no WPF application in the process, creates one that lives
        /// until it is shut down explicitly, so that closing the wizard doesn't end it and the
        /// next wizard can open. The main application's theme dictionaries, which the link's
        /// own copy (SyneLin.TeklaLink.IdeaWindowTools) merges from their assemblies, are not in
        /// the tree: the wizard shows with the default look.
        /// </summary>
        public static void ReadIdeaResources(bool createApplication)
        {
            if (createApplication && Application.Current == null)
            {
                new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            }
        }
    }
}
