using System;

namespace SyneLin.Controls
{
    /// <summary>
    /// What a <see cref="Wizard"/> shows: its title, the page shown, the pages after and before a
    /// page (an empty id is the start; the callback gets null past the last page) and the end.
    /// </summary>
    public interface IWizardController
    {
        IWizardPage ActPage { get; set; }

        string Title { get; }

        void NextPage(string actualId, Action<IWizardPage> callback);

        void BackPage(string actualId, Action<IWizardPage> callback);

        /// <summary>
        /// Ends the wizard with what its pages hold; false keeps it open.
        /// </summary>
        bool Finish();
    }
}
