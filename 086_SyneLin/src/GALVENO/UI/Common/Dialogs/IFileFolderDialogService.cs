using System;

namespace GALVENO.UI.Common.Dialogs
{
	/// <summary>
	/// Asks the user for a file or a folder. Each call hands the chosen path to its callback; a
	/// cancelled dialog hands on null.
	/// </summary>
	public interface IFileFolderDialogService
	{
		/// <summary>
		/// Asks for an existing file to open.
		/// </summary>
		/// <param name="filter">The file types offered, as "Name|*.ext".</param>
		/// <param name="initialDirectory">The folder shown first, or null for the last one used.</param>
		/// <param name="onResult">Gets the chosen file, or null.</param>
		void ShowOpenDialog(string filter, string initialDirectory, Action<string> onResult);

		/// <summary>
		/// Asks for a file to save to.
		/// </summary>
		/// <param name="filter">The file types offered, as "Name|*.ext".</param>
		/// <param name="initialDirectory">The folder shown first, or empty for the last one used.</param>
		/// <param name="fileName">The file name suggested.</param>
		/// <param name="onResult">Gets the chosen file, or null.</param>
		void ShowSaveDialog(string filter, string initialDirectory, string fileName, Action<string> onResult);

		/// <summary>
		/// Asks for a file to save to; the same as <see cref="ShowSaveDialog"/>.
		/// </summary>
		void ShowSaveFileDialog(string filter, string initialDirectory, string fileName, Action<string> onResult);

		/// <summary>
		/// Asks for a folder.
		/// </summary>
		/// <param name="selectedPath">The folder selected first.</param>
		/// <param name="description">The text shown above the folders.</param>
		/// <param name="onResult">Gets the chosen folder, or null.</param>
		void ShowFolderDialog(string selectedPath, string description, Action<string> onResult);

		/// <summary>
		/// Asks for a folder; the same as <see cref="ShowFolderDialog"/>.
		/// </summary>
		void SelectFolder(string selectedPath, string description, Action<string> onResult);

		/// <summary>
		/// Asks for a folder; the same as <see cref="ShowFolderDialog"/>.
		/// </summary>
		void ShowSelectFolderFialog(string selectedPath, string description, Action<string> onResult);

		/// <summary>
		/// Asks for a folder, starting from <paramref name="selectedPath"/>, or from
		/// <paramref name="defaultPath"/> when that folder does not exist.
		/// </summary>
		void ShowPickFolderDialog(string selectedPath, string defaultPath, Action<string> onResult);
	}
}
