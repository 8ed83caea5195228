/*
 * Shows a save dialog for a DXF export with an extra settings pane. On confirmation it stores the
 * chosen folder in the pane's settings and writes the setup and file name back into the passed
 * DxfExportSetupUICommandArg.
 */
using System;
using System.IO;
using System.Windows.Input;
using CI.ControlLibraryWpf;
using Microsoft.Win32;
using PrideZa.Diagnostics;
using WpfCustomFileDialog;

namespace ConModeler.ConnectionPlugIn.Commands;

internal class DxfExportSetupUICommand : ICommand
{
	public event EventHandler CanExecuteChanged;

	public void Execute(object parameter)
	{
		// Any other parameter type throws ArgumentException.
		if (!(parameter is DxfExportSetupUICommandArg dxfExportSetupUICommandArg))
		{
			throw new ArgumentException();
		}
		DxfSaveFileVM childWndDataContext = new DxfSaveFileVM();
		SaveFileDialog<DxfSaveFileDialog> dlg = new SaveFileDialog<DxfSaveFileDialog>();
		dlg.ChildWndDataContext = childWndDataContext;
		dlg.ValidateNames = true;
		dlg.Title = "Save as dxf file";
		dlg.FileDlgStartLocation = AddonWindowLocation.Right;
		dlg.Filter = "Dxf Files (*.dxf)|*.dxf|All Files (*.*)|*.*";
		dlg.CheckPathExists = true;
		// The start folder comes from the settings held by DxfSaveFileVM; after a confirmed save,
		// the folder of the chosen file replaces it and is saved.
		dlg.InitialDirectory = childWndDataContext.Data.OutputDirectory;
		dlg.FileName = dxfExportSetupUICommandArg.DefaultNameOfDrawing.ToString();
		bool? flag = dlg.ShowDialog();
		// Only a true dialog result writes anything back, so a cancel leaves the argument's Status
		// at Canceled.
		if (flag.HasValue && flag == true)
		{
			childWndDataContext.Data.OutputDirectory = Path.GetDirectoryName(dlg.FileName);
			childWndDataContext.SaveSettings();
			dxfExportSetupUICommandArg.SetCommandResult(childWndDataContext.Data, dlg.FileName);
		}
	}

	public bool CanExecute(object parameter)
	{
		return true;
	}

	protected void OnCanExecuteChanged()
	{
		this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
	}
}
