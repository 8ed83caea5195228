/*
 * Opens the connection project manager wizard for an RFEM project, non-modal and with a dark
 * theme. StarProjectManager takes the project name and folder from the given path and loads
 * resources. It builds the connections view model from the caller and RFEM link, starts its
 * initialisation, and wraps it in a controller and a wizard. When the wizard ends, its callback
 * disposes the view model and then invokes the supplied action, which is how the caller learns the
 * wizard has finished.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Windows;
using System.Windows.Interop;
using SyneLin.ConnectionHelper;
using SyneLin.Controls;
using SyneLin.StructModel;
using SyneLin.StructModel.ConnCalc.AdvSteelDesign;
using PrideZa.ConProjectManager;
using PrideZa.Diagnostics;

namespace RfemToIdeaWizard
{
    /// <summary>
    /// Class that create ProjectManager and wrap what is needed
    /// </summary>
    internal class Rfem_BeamConnectionBase
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("rfemtoidea.wizard.beamconnectionbase");

        internal void StarProjectManager(
            RFEM5Support.Rfem5Link rfem5Link,
            IProjectManagerRfem pmCaller,
            string projectNameInp,
            string extension,
            Action action)
        {
            ideaLogger.LogDebug($"{nameof(StarProjectManager)} start, {nameof(projectNameInp)} = {projectNameInp}, {nameof(extension)} = {extension}, {nameof(action)} = {action}.");

            string rFem6OdbFolder = Path.GetDirectoryName(projectNameInp);

            IdeaWindowTools.ReadIdeaResources(true);

            char[] charsToTrim = { ',', '.', ' ' };
            // The same trimming as the connection code uses, e.g. "Frame..rf5" gives "Frame".
            string rfemProject = Path.GetFileNameWithoutExtension(projectNameInp).TrimEnd(charsToTrim);

            ProjectConnectionsVM vm = new ProjectConnectionsVM(pmCaller, rfem5Link, rfemProject, rFem6OdbFolder, extension);

            vm.InitAsync();
            IdeaConController pmController = new IdeaConController(vm);
            IntPtr projectWindowHandle = IntPtr.Zero;
            bool Result = false;
            // The callback runs when the wizard ends; ParentWizard is set after construction and
            // before Show.
            Wizard wizard = new Wizard(pmController, projectWindowHandle, ret =>
            {
                vm.Dispose();

                if (ret.Result.HasValue)
                {
                    Result = ret.Result.Value;
                }

                action.Invoke();
            });

            vm.ParentWizard = wizard;
            bool isModal = false;
            bool showMessageBoxAfterEnd = true;
            bool isThemeDark = true;

            wizard.Show(
                isModal,
                showMessageBoxAfterEnd,
                isThemeDark);
        }
    }
}
