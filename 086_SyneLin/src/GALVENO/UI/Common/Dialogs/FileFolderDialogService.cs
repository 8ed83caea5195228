using System;
using System.IO;
using Microsoft.Win32;

namespace GALVENO.UI.Common.Dialogs
{
	/// <summary>
	/// Shows the system's file and folder dialogs.
	/// </summary>
	public class FileFolderDialogService : IFileFolderDialogService
	{
		/// <inheritdoc/>
		public void ShowOpenDialog(string filter, string initialDirectory, Action<string> onResult)
		{
			var dialog = new OpenFileDialog { Filter = filter ?? string.Empty, CheckFileExists = true };
			if (!string.IsNullOrEmpty(initialDirectory))
			{
				dialog.InitialDirectory = initialDirectory;
			}

			onResult?.Invoke(dialog.ShowDialog() == true ? dialog.FileName : null);
		}

		/// <inheritdoc/>
		public void ShowSaveDialog(string filter, string initialDirectory, string fileName, Action<string> onResult)
		{
			var dialog = new SaveFileDialog { Filter = filter ?? string.Empty, FileName = fileName ?? string.Empty, OverwritePrompt = true };
			if (!string.IsNullOrEmpty(initialDirectory))
			{
				dialog.InitialDirectory = initialDirectory;
			}

			onResult?.Invoke(dialog.ShowDialog() == true ? dialog.FileName : null);
		}

		/// <inheritdoc/>
		public void ShowSaveFileDialog(string filter, string initialDirectory, string fileName, Action<string> onResult)
		{
			ShowSaveDialog(filter, initialDirectory, fileName, onResult);
		}

		/// <inheritdoc/>
		public void ShowFolderDialog(string selectedPath, string description, Action<string> onResult)
		{
			using (var dialog = new System.Windows.Forms.FolderBrowserDialog { Description = description ?? string.Empty, SelectedPath = selectedPath ?? string.Empty, ShowNewFolderButton = true })
			{
				onResult?.Invoke(dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : null);
			}
		}

		/// <inheritdoc/>
		public void SelectFolder(string selectedPath, string description, Action<string> onResult)
		{
			ShowFolderDialog(selectedPath, description, onResult);
		}

		/// <inheritdoc/>
		public void ShowSelectFolderFialog(string selectedPath, string description, Action<string> onResult)
		{
			ShowFolderDialog(selectedPath, description, onResult);
		}

		/// <inheritdoc/>
		public void ShowPickFolderDialog(string selectedPath, string defaultPath, Action<string> onResult)
		{
			string start = !string.IsNullOrEmpty(selectedPath) && Directory.Exists(selectedPath) ? selectedPath : defaultPath;
			ShowFolderDialog(start, null, onResult);
		}
	}
}
