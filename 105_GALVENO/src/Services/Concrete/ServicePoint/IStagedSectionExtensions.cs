namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The staged sections' counterpart of <see cref="ISectionExtensions"/>, imported beside it by the
	/// single-check view model. A staged section is checked with its own reinforced section, which
	/// <see cref="ISectionExtensions.GetRealReinfSection"/> gives it as to any section: it has no
	/// member of its own.
	/// </summary>
	public static class IStagedSectionExtensions
	{
	}
}
