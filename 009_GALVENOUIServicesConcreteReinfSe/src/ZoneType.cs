namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum ZoneType
	{
		Bottom,
		Top,
		Both,
	}
}
