/*
 * Turns an IRecentFiles source into a bindable list of per-file view models numbered from 1. Each
 * item carries the file's name, its full path and the shared open command. The list is cleared and
 * rebuilt whenever the source raises PropertyChanged. The source must therefore implement
 * INotifyPropertyChanged, and its items must implement IRecentFileElement, or the casts throw.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace GALVENO.MainApplicationProject.RecentFiles
{
	public class RecentFileViewModel
	{

		public ICommand OpenProjectCommand { get; set; }

		public RecentFileViewModel(int index, SyneLin.Common.IRecentFileElement fileElement, ICommand openCommand)
		{
			this.Index = index;
			this.ProjectName = Path.GetFileName(fileElement.FileName);
			// GetFullPath resolves a relative name against the current directory.
			this.ProjectPath = Path.GetFullPath(fileElement.FileName);
			this.OpenProjectCommand = openCommand;
		}

		public int Index { get; set; }

		public string ProjectName { get; set; }

		public string ProjectPath { get; set; }
	}

	public class RecentFilesViewModel : ObservableCollection<RecentFileViewModel>
	{
		private global::RecentFiles.IRecentFiles recentFiles;

		private ICommand openCommand;

		public RecentFilesViewModel(global::RecentFiles.IRecentFiles recentFiles, ICommand openCommand)
		{
			this.recentFiles = recentFiles;
			this.openCommand = openCommand;

			((INotifyPropertyChanged)recentFiles).PropertyChanged += OnRecentFileChanged;
			RefreshViewModel();
		}

		public ICommand OpenCommand
		{
			get { return this.openCommand; }
			// A replaced command reaches only the items built at the next refresh.
			set { this.openCommand = value; }
		}

		private void OnRecentFileChanged(Object obj, PropertyChangedEventArgs ar)
		{
			RefreshViewModel();

		}

        private void RefreshViewModel()
        {
            // Rebuilds everything rather than diffing, because the change notification does not
            // say which entry changed.
            this.Clear();

            int i = 1;
            foreach (var file in this.recentFiles.RecentFiles)
            {
                this.Add(new RecentFileViewModel(i++, (SyneLin.Common.IRecentFileElement)file, openCommand));
            }
        }
	}
}
