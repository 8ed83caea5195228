using System;
using SyneLin.Controls;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// Controller of the project manager's wizard window: the view model it shows and the buttons
    /// the wizard enables. The wizard has one page, the list of the model's connections; its work
    /// is done by the view model's buttons, so finishing only closes it.
    /// </summary>
    public class IdeaConController : IWizardController
    {
        private const string ConnectionsPageId = "Connections";

        public IdeaConController(ProjectConnectionsVM viewModel)
        {
            ViewModel = viewModel;
        }

        public ProjectConnectionsVM ViewModel { get; }

        public IWizardPage ActPage { get; set; }

        public string Title => ViewModel.CadName;

        /// <summary>
        /// True when the view model shows the button.
        /// </summary>
        public bool IsButtonEnabled(ButtonsEmum button)
        {
            return button != ButtonsEmum.None && (ViewModel.Buttons & button) == button;
        }

        /// <summary>
        /// The start leads to the connections page; past it the wizard ends.
        /// </summary>
        public void NextPage(string actualId, Action<IWizardPage> callback)
        {
            callback(string.IsNullOrEmpty(actualId) ? new WizardPage(ConnectionsPageId, ViewModel) : null);
        }

        /// <summary>
        /// No page stands before the connections page.
        /// </summary>
        public void BackPage(string actualId, Action<IWizardPage> callback)
        {
            callback(null);
        }

        public bool Finish()
        {
            return !ViewModel.IsDisposed;
        }
    }
}
