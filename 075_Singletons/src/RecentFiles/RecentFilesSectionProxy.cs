/*
 * Exposes a RecentFilesManager's recent files as a bindable IRecentFiles source, keeping only
 * records whose ProgramType matches ProgramTypes.SyneLinLauncher regardless of case. The
 * constructor takes a filtered snapshot and subscribes to the manager's change event. Each change
 * is queued onto the WPF dispatcher, which rebuilds the snapshot and raises PropertyChanged. The
 * property setters do nothing, so state comes only from the manager.
 */
namespace RecentFiles
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using GALVENO.StartupApp;

    using SyneLin.Common;

    using IRecentFiles = SyneLin.Common.IRecentFiles;

    /// <summary>
    /// This class provides Idea Start Up recent files to all <see cref="SyneLin.OpenModel.ProgramSetupPage"/>s
    /// </summary>
    public class RecentFilesSectionProxy : INotifyPropertyChanged, IRecentFiles
    {
        private readonly RecentFilesManager manager;
        /// <summary>
        /// Replaced with a new list on each change rather than edited in place.
        /// </summary>
        private List<RecentFileRecord> files;

        public RecentFilesSectionProxy()
        {
            // get all recent files
            this.manager = Settings.GetManager();
            // The case-insensitive current-culture comparison means, for example,
            // "synelinlauncher" also matches.
            this.files = new List<RecentFileRecord>(this.manager.GetRecentFiles().Where(q => q.ProgramType.Equals(ProgramTypes.SyneLinLauncher.ToString(), StringComparison.CurrentCultureIgnoreCase)));

            // register for changes
            this.manager.RecentFilesChanged += this.OnRecentFilesChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int MaxRecentFileCount
        {
            get
            {
                // Reads through to the manager, and the setter below discards assigned values.
                return this.manager.MaxRecentFileCount;
            }

            set
            {
            }
        }

        public System.Collections.IEnumerable RecentFiles
        {
            get
            {
                return this.files;
            }

            set
            {
            }
        }

        public System.Collections.IEnumerable PinnedFiles
        {
            get
            {
                // Pinned files are not supported, so this always returns null.
                return null;
            }

            set
            {
            }
        }

        public void AddRecentFile(string fileName)
        {
            // The files field is not rebuilt here, but only in InvokedFilesChanged when the
            // manager raises its change event.
            this.manager.AddRecentFile(fileName, Globals.Display);
            this.NotifyPropertyChanged();
        }

        private void OnRecentFilesChanged(object sender, EventArgs e)
        {
            // BeginInvoke returns at once and runs the rebuild later on the UI thread, so the
            // event may come from any thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(this.InvokedFilesChanged));
        }

        protected void NotifyPropertyChanged()
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // An empty property name is passed, so listeners must treat every notification
                // as a change to all properties.
                handler(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        private void InvokedFilesChanged()
        {
            // Must use the same filter as the constructor so the list keeps the same contents
            // after each change.
            this.files = this.manager.GetRecentFiles().Where(q => q.ProgramType.Equals(ProgramTypes.SyneLinLauncher.ToString(), StringComparison.CurrentCultureIgnoreCase)).ToList();
            this.NotifyPropertyChanged();
        }
    }
}
