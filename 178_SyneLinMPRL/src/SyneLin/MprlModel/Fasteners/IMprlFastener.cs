namespace SyneLin.MprlModel.Fasteners
{
	/// <summary>
	/// A fastener of the MPRL library: the country code whose tables it belongs to.
	/// </summary>
	public interface IMprlFastener
	{
		GALVENO.CountryCode CountryCode { get; }
	}
}
