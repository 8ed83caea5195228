/*
 * Carries the default drawing name into DxfExportSetupUICommand and brings back the chosen setup,
 * file name and outcome.
 */
using SyneLin.LibraryDxf;

namespace ConModeler.ConnectionPlugIn.Commands;

internal class DxfExportSetupUICommandArg
{
	public enum CommandResultStatus
	{
		Done,
		Canceled
	}

	public string DefaultNameOfDrawing { get; set; }

	public string DxfFileName { get; private set; }

	public DxfOutputSetupData Setup { get; private set; }

	public CommandResultStatus Status { get; private set; }

	/// <summary>
	/// Status starts as Canceled, and Setup and DxfFileName stay null until a result is set.
	/// </summary>
	public DxfExportSetupUICommandArg(string defaultNameOfDrawing)
	{
		DefaultNameOfDrawing = defaultNameOfDrawing;
		Status = CommandResultStatus.Canceled;
	}

	/// <summary>
	/// The only place that sets Status to Done.
	/// </summary>
	public void SetCommandResult(DxfOutputSetupData setup, string dxfFileName)
	{
		Setup = setup;
		DxfFileName = dxfFileName;
		Status = CommandResultStatus.Done;
	}
}
