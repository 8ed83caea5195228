namespace GALVENO.UI.Services.Prestress.StatusBar
{
	/// <summary>
	/// The calculation's progress item (<see cref="GALVENO.UI.Services.CalcProgressStatusItem"/>) under the
	/// name the status bar's markup gives it.
	/// </summary>
	public class CalcProgressStatusItem : GALVENO.UI.Services.CalcProgressStatusItem
	{
	}
}
