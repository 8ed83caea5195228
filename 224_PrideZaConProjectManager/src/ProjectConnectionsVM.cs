using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SyneLin.ConnectionHelper;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// View model of the connection project manager: the list of a model's connection projects,
    /// kept in a folder named after the model beside it ("C:\m\Frame.std" keeps them in
    /// "C:\m\Frame"). The wizard chooses one and the link's overrides do the work in the model:
    /// highlight it, create a new one from the model's selection, update or recalculate it.
    /// </summary>
    public abstract class ProjectConnectionsVM : INotifyPropertyChanged, IDisposable
    {
        private IConnectionVM selectedConnection;

        /// <param name="baseName">Name of the model; the connections folder is named after it. Null keeps them in projectDir itself.</param>
        /// <param name="selectionType">Type of the selection files (a SelectionProject).</param>
        /// <param name="projectDir">Folder of the model.</param>
        /// <param name="ideaProjExt">Extension of the connection projects, without the dot ("ideacon", "ideasmem").</param>
        /// <param name="cadName">Name of the program the link works with.</param>
        /// <param name="buttons">Buttons the wizard shows.</param>
        protected ProjectConnectionsVM(string baseName, Type selectionType, string projectDir, string ideaProjExt, string cadName, ButtonsEmum buttons)
        {
            SelectionType = selectionType;
            ProjectDir = projectDir;
            IdeaProjExt = ideaProjExt;
            Buttons = buttons;
            CadName = cadName;
            ExportedConDir = string.IsNullOrEmpty(baseName) ? projectDir : Path.Combine(projectDir ?? string.Empty, baseName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Type SelectionType { get; }

        public string ProjectDir { get; }

        public string IdeaProjExt { get; }

        public ButtonsEmum Buttons { get; }

        /// <summary>
        /// Name of the program the link works with.
        /// </summary>
        public string CadName { get; }

        /// <summary>
        /// Folder of the model's connection projects.
        /// </summary>
        public string ExportedConDir { get; }

        /// <summary>
        /// The wizard window that shows this view model.
        /// </summary>
        public object ParentWizard { get; set; }

        /// <summary>
        /// The request handed to the link's overrides.
        /// </summary>
        public CallerManager CallerManager { get; } = new CallerManager();

        /// <summary>
        /// Design code of a new connection.
        /// </summary>
        public int DesignCode { get; set; }

        public ObservableCollection<IConnectionVM> Connections { get; } = new ObservableCollection<IConnectionVM>();

        /// <summary>
        /// The chosen connection; choosing one highlights it in the model.
        /// </summary>
        public IConnectionVM SelectedConnection
        {
            get => selectedConnection;
            set
            {
                if (selectedConnection == value)
                {
                    return;
                }

                selectedConnection = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedConnection)));
                HighLightConnection(value);
            }
        }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Fills the list from the connections folder.
        /// </summary>
        public async Task InitAsync()
        {
            var read = await ReadConnectionsAsync(ExportedConDir);
            Connections.Clear();
            foreach (var conn in (read ?? Enumerable.Empty<IConnectionVM>()).OrderBy(c => c.Name, StringComparer.OrdinalIgnoreCase))
            {
                Connections.Add(conn);
            }
        }

        /// <summary>
        /// Reads the connection projects ("*.IdeaProjExt") of the folder with their selection files.
        /// A missing folder gives null.
        /// </summary>
        public virtual Task<IEnumerable<IConnectionVM>> ReadConnectionsAsync(string ideaDirectory)
        {
            if (!Directory.Exists(ideaDirectory))
            {
                return Task.FromResult((IEnumerable<IConnectionVM>)null);
            }

            return Task.Run(() => (IEnumerable<IConnectionVM>)Directory.GetFiles(ideaDirectory, $"*.{IdeaProjExt}", SearchOption.TopDirectoryOnly)
                .Select(f => (IConnectionVM)new ConnectionVMnoSM(f, SelectionType)).ToList());
        }

        /// <summary>
        /// Has the link create a new connection from the model's selection with the chosen design
        /// code, reads the list again and chooses the new one. Returns it, or null when the link
        /// made none.
        /// </summary>
        public async Task<IConnectionVM> NewConnectionAsync()
        {
            string fileName = CreateNewIdeaObject(DesignCode, CallerManager);
            await InitAsync();
            var created = string.IsNullOrEmpty(fileName) ? null : Connections.FirstOrDefault(c => string.Equals(Path.GetFullPath(c.FileName), Path.GetFullPath(fileName), StringComparison.OrdinalIgnoreCase));
            if (created != null)
            {
                SelectedConnection = created;
            }

            return created;
        }

        /// <summary>
        /// Has the link update the chosen connection from the model; false when none is chosen.
        /// </summary>
        public bool UpdateSelectedConnection()
        {
            return SelectedConnection != null && UpdateIdeaData(SelectedConnection, CallerManager);
        }

        /// <summary>
        /// Opens the connection's project in the connection application.
        /// </summary>
        public virtual void OpenIdeaConnection(IConnectionVM conn)
        {
            if (conn != null)
            {
                OpenIdeaConnApp(conn.FileName, null);
            }
        }

        /// <summary>
        /// Starts the application registered for the project file, with the given command line.
        /// </summary>
        protected void OpenIdeaConnApp(string fileName, string arguments)
        {
            using (Process.Start(new ProcessStartInfo(fileName) { Arguments = arguments ?? string.Empty, UseShellExecute = true }))
            {
            }
        }

        /// <summary>
        /// A connection can be worked with while its project and selection files both exist.
        /// </summary>
        protected bool VerifyConnection(IConnectionVM conn)
        {
            return conn != null && File.Exists(conn.FileName) && File.Exists(conn.GetSelectionFileName());
        }

        /// <summary>
        /// Shows the connection in the model.
        /// </summary>
        public abstract void HighLightConnection(IConnectionVM conn);

        /// <summary>
        /// Updates the connection from the model and calculates it.
        /// </summary>
        public abstract void UpdateItemAndAnalyse(IConnectionVM selectedItem, CallerManager CallerManager);

        /// <summary>
        /// Receives the connection's data from the model; callback gets the result.
        /// </summary>
        public abstract void GenerateIdeaData(int myDesignCode, IConnectionVM conn, CallerManager CallerManager, Action<bool> callback);

        /// <summary>
        /// Updates the connection's geometry from the model.
        /// </summary>
        public abstract bool UpdateIdeaData(IConnectionVM conn, CallerManager CallerManager);

        /// <summary>
        /// Creates a new connection from the model's selection; returns its project file.
        /// </summary>
        public abstract string CreateNewIdeaObject(int myDesignCode, CallerManager CallerManager);

        public virtual void Dispose()
        {
            IsDisposed = true;
            selectedConnection = null;
            Connections.Clear();
        }
    }
}
