using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Model.UI;

namespace SyneLin.TeklaLink.UI
{
	/// <summary>
	/// One object serves as both view model and the single command; the view passes the action name
	/// as the command parameter, and a file watcher keeps the list in step with the folder.
	/// </summary>
	public class ProjectConnectionsVM : INotifyPropertyChanged, ICommand, IDisposable
	{
		/// <summary>
		/// File watcher for the project
		/// </summary>
		private FileSystemWatcher FileWatcher { get; set; }

		private bool disposed = false;

		/// <summary>
		/// Project Tekla model
		/// </summary>
		private Tekla.Structures.Model.Model TeklaModel { get; set; }

		/// <summary>
		/// Directory where exported IDEA Connection is saved
		/// </summary>
		internal string ExportedConDir { get; set; }

		/// <summary>
		/// List of connections
		/// </summary>
		private ObservableCollection<ConnectionVM> connections;

		/// <summary>
		/// Selected connection
		/// </summary>
		private ConnectionVM selectedConnection;

		/// <summary>
		/// Required design code.
		/// </summary>
		private int designCode;

		/// <summary>
		/// Name of extension of IDEA Project
		/// </summary>
		private const string IdeaProjExt = "ideacon";

		/// <summary>
		/// Property change notifier
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// This can't be used
		/// </summary>
		private ProjectConnectionsVM()
		{ }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="model">Tekla Project Model</param>
		/// <param name="projectDir">Directory where project is saved</param>
		public ProjectConnectionsVM(Tekla.Structures.Model.Model model, string projectDir)
		{
			// Only top-level files with the project extension are watched, and only creation and
			// deletion reload the list; renames and content changes do not.
			var fileWatcher = new FileSystemWatcher
			{
				Path = projectDir,
				Filter = "*." + IdeaProjExt
			};
			fileWatcher.Created += NotifyConnectionsChanged;
			fileWatcher.Deleted += NotifyConnectionsChanged;
			// Watcher events arrive on a worker thread, which is why the reload marshals its
			// result back through the dispatcher.
			fileWatcher.EnableRaisingEvents = true;
			this.FileWatcher = fileWatcher;
			this.TeklaModel = model;
			this.ExportedConDir = projectDir;
			// Start with an empty list so bindings have a non-null collection before the first
			// read completes.
			this.Connections = new ObservableCollection<ConnectionVM>();
			this.SelectedConnection = null;
		}

		/// <summary>
		/// Initialize all entities
		/// </summary>
		/// <returns>Task of the initialization</returns>
		public Task InitAsync()
		{
			// read all IDEA Connections and create ViewModels
			return ReadConnectionsAsync(ExportedConDir)
				.ContinueWith(t =>
				{
					var connections = t.Result;
					// The bound ObservableCollection must be replaced on the UI thread; the
					// directory itself is read on a worker thread.
					Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
					{
						// The Select from the read is lazy, so the ConnectionVM objects are built
						// here on the UI thread. Every reload creates new instances, so the
						// previous selection is not kept.
						this.Connections = new ObservableCollection<ConnectionVM>(connections);
						// After each reload the first project is selected, or null when the folder
						// has none.
						this.SelectedConnection = this.Connections.FirstOrDefault();
					}));
				});
		}

		/// <summary>
		/// Selected IDEA Connection
		/// </summary>
		public ConnectionVM SelectedConnection
		{
			get
			{
				return this.selectedConnection;
			}
			set
			{
				this.selectedConnection = value;
				// A null selection skips highlighting, so clearing the selection shows no "select
				// a connection" prompt.
				if (SelectedConnection != null)
				{
					HighLightConnection(this.SelectedConnection);
				}
				OnPropChanged("SelectedConnection");
			}
		}

		/// <summary>
		/// Collection of connections
		/// </summary>
		public ObservableCollection<ConnectionVM> Connections
		{
			get
			{
				return this.connections;
			}
			set
			{
				this.connections = value;
				OnPropChanged("Connections");
			}
		}

		/// <summary>
		/// Design code of setted calculation
		/// </summary>
		public int DesignCode
		{
			get
			{
				return designCode;
			}
			set
			{
				designCode = value;
				OnPropChanged("DesignCode");
			}
		}

		/// <summary>
		/// Implements the ICommand interface
		/// </summary>
		public event EventHandler CanExecuteChanged;

		/// <summary>
		/// Implements the ICommand interface
		/// </summary>
		public ICommand TeklaLinkCommands
		{
			// Returns this object, so every button binds to the same command and differs only by
			// its parameter.
			get { return this; }
		}

		/// <summary>
		/// Implements the ICommand interface
		/// </summary>
		public bool CanExecute(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Implementation of command action
		/// </summary>
		public void Execute(object parameter)
		{
			// The parameter must be non-null; unrecognised action names do nothing.
			switch (parameter.ToString())
			{
				case "NewConnectionECEN":
					CreateNewIdeaConnection((int)DesignCodeSetting.EC2005);
					break;
				case "NewConnectionAISC":
					CreateNewIdeaConnection((int)DesignCodeSetting.AISC2005);
					break;
				case "NewConnectionCAN":
					CreateNewIdeaConnection((int)DesignCodeSetting.CSA2005);
					break;
				case "NewConnectionAUS":
					CreateNewIdeaConnection((int)DesignCodeSetting.AS2005);
					break;
				case "NewConnectionRUS":
					CreateNewIdeaConnection((int)DesignCodeSetting.SP2011);
					break;
				case "OpenConnection":
					OpenIdeaConnection(this.SelectedConnection);
					break;
				case "UpdateConnection":
					// verify connection first
					if (VerifyConnection(this.SelectedConnection))
					{
						HighLightConnection(this.SelectedConnection);
						if (MessageBox.Show("Is it the right connection ?", "Update connection", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
						{
							UpdateIdeaConnection(this.SelectedConnection, false);
						}
					}
					break;
				case "ReInputConnection":
					// Clears the Tekla selection before the parts are input again.
					HighLightConnection(null);
					UpdateIdeaConnection(this.SelectedConnection, true);
					break;
				case "HighlightConnection":
					HighLightConnection(this.SelectedConnection);
					break;
				case "DeleteConnection":
					if (MessageBox.Show("Do you really want to delete connection ?", "Delete Connection", MessageBoxButton.YesNo)
						== MessageBoxResult.Yes)
					{
						DeleteIdeaConnection(this.SelectedConnection);
					}
					break;
			}
		}

		#region protected mehods

		/// <summary>
		/// Invoke property change event
		/// </summary>
		/// <param name="propName">Property name</param>
		protected void OnPropChanged(string propName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}

		/// <summary>
		/// Read all IDEA Connection project from directory and create a ViewModel for them
		/// </summary>
		/// <param name="ideaDirectory">Directory where project are saved</param>
		protected Task<IEnumerable<ConnectionVM>> ReadConnectionsAsync(string ideaDirectory)
		{
			return Task.Factory.StartNew(() =>
			{
				try
				{
					// Reads only the top folder and applies the extension filter again, matching
					// the watcher.
					return Directory.GetFiles(ideaDirectory, "*." + IdeaProjExt, System.IO.SearchOption.TopDirectoryOnly)
							.Select(f => new ConnectionVM(f));
				}
				catch (Exception ex)
				{
					// Any failure to read the folder is logged and yields an empty list instead of an exception.
					Console.WriteLine(ex.Message);
					return Enumerable.Empty<ConnectionVM>();
				}
			});
		}

		#endregion

		#region private methods

		/// <summary>
		/// Highlight IDEA Connection in Tekla
		/// </summary>
		/// <param name="conn">Connection to highlight</param>
		private void HighLightConnection(ConnectionVM conn)
		{
			if (conn == null)
			{
				// Selecting an empty list clears the current selection in the Tekla model.
				System.Collections.ArrayList alSelect = new System.Collections.ArrayList();
				new ModelObjectSelector().Select(alSelect);
				return;
			}

			if (VerifyConnection(conn) == false)
			{
				return;
			}
		}

		/// <summary>
		/// Execute IDEA Connection
		/// </summary>
		/// <param name="conn">Connection to open</param>
		private void OpenIdeaConnection(ConnectionVM conn)
		{
			if (conn == null)
				return; // verify in XAML
			TeklaToIdeaCon.OpenIdeaConnApp(conn.FileName);
		}

		/// <summary>
		/// Update IDEA Connection
		/// </summary>
		/// <param name="conn">Connection to open</param>
		/// <param name="reInputParts">True if connection should re-input all connection parts</param>
		private void UpdateIdeaConnection(ConnectionVM conn, bool reInputParts)
		{
			if (conn == null)
				return; // verify in XAML
			OpenIdeaConnection(conn);
		}

		/// <summary>
		/// Delete IDEA Connection
		/// </summary>
		private void DeleteIdeaConnection(ConnectionVM conn)
		{
			if (!VerifyConnection(conn))
				return;

			try
			{
				// Removes every file that shares the project's base name, whatever its extension.
				// For example, "A.ideacon" also removes "A.xml". Deleting the project file then
				// makes the watcher reload the list.
				var baseName = Path.GetFileNameWithoutExtension(conn.FileName);
				var files = Directory.GetFiles(this.ExportedConDir, baseName + ".*", SearchOption.TopDirectoryOnly)
					.Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), baseName, StringComparison.OrdinalIgnoreCase));
				foreach (var file in files)
				{
					File.Delete(file);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Delete Connection");
			}
		}

		/// <summary>
		/// Create new IDEA Connection
		/// </summary>
		private void CreateNewIdeaConnection(int myDesignCode)
		{
			try
			{
				HighLightConnection(null);
				TeklaToIdeaCon teklaToIdeaCon = new TeklaToIdeaCon(new SaveToTeklaProjectStrategy(this.ExportedConDir), myDesignCode, true);
				teklaToIdeaCon.Export();
			}
			catch (ApplicationException ex)
			{
				Console.WriteLine(ex.Message);
				Operation.DisplayPrompt(ex.Message);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				Operation.DisplayPrompt(ex.Message);
				throw;
			}
		}

		/// <summary>
		/// Notify view with can execute event change
		/// </summary>
		private void NotifyCanExecuteChanged()
		{
			if (CanExecuteChanged != null)
			{
				CanExecuteChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Verify if connection is selected else show warning
		/// </summary>
		/// <param name="conn">Connection to verify</param>
		/// <returns>True if connection is selected</returns>
		private bool VerifyConnection(ConnectionVM conn)
		{
			if (conn == null)
			{
				MessageBox.Show("Please select a connection");
				return false;
			}
			return true;
		}

		#endregion private methods


		#region IDisposable

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Repeated calls to Dispose do nothing after the first.
			if (disposed == false)
			{
				if (disposing)
				{
					if (this.FileWatcher != null)
					{
						try
						{
							// Events are stopped before unsubscribing, so no reload starts while
							// the watcher is being torn down.
							this.FileWatcher.EnableRaisingEvents = false;
							this.FileWatcher.Created -= NotifyConnectionsChanged;
							this.FileWatcher.Deleted -= NotifyConnectionsChanged;
							this.FileWatcher.Dispose();
							this.FileWatcher = null;
						}
						catch
						{ }
					}
				}

			}
			disposed = true;
		}

		public void NotifyConnectionsChanged(object sender, FileSystemEventArgs arg)
		{
			// Each creation or deletion rereads the whole folder; the returned task is not
			// awaited.
			InitAsync();
		}

		#endregion
	}
}
