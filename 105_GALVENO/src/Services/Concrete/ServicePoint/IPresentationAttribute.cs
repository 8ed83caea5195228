namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The presentation attribute of a check section: how its cross-section is turned in the
	/// drawings of the single-check window and its protocol.
	/// </summary>
	public interface IPresentationAttribute
	{
		/// <summary>Gets the rotation of the cross-section in the drawing.</summary>
		double CssRotation { get; }
	}
}
