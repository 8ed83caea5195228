namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The transmission length of a pretensioned tendon at one of its ends, as the code's
	/// calculation gives it (its protocol tables show the calculation's own values).
	/// </summary>
	public interface ITransmissionLength
	{
		/// <summary>Gets the transmission length.</summary>
		double Length { get; }
	}
}
