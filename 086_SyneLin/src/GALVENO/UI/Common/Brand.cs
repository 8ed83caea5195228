namespace GALVENO.UI.Common
{
	/// <summary>
	/// The brand a program is shipped under: it picks the program's styles, names and resources.
	/// </summary>
	public enum Brand
	{
		Basic,
		Lite,
		Oem,
		OemFull,
		OemLite,
		ConSF,
		Deerlijk,
	}
}
