using SyneLin.Common;
using SyneLin.LibraryDxf;

namespace ConModeler.ConnectionPlugIn.Commands;

/// <summary>
/// The data of the DXF save dialog's side panel: the export settings saved last time (the folder the
/// dialog starts in, the dimensions flag), read from the settings storage when the dialog opens and
/// written back by <see cref="SaveSettings"/>.
/// </summary>
internal class DxfSaveFileVM
{
	public DxfSaveFileVM()
	{
		// No settings saved yet: the defaults of a new setup.
		Data = SettingsStorage.ReadData<DxfOutputSetupData>() ?? new DxfOutputSetupData();
	}

	/// <summary>The settings the panel edits.</summary>
	public DxfOutputSetupData Data { get; }

	/// <summary>Keeps the settings for the next export.</summary>
	public void SaveSettings()
	{
		SettingsStorage.WriteData(Data);
	}
}
