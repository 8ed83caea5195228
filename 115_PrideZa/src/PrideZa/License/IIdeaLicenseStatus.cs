/*
 * Result of a license check: validity, an error message, and the seat-reservation and sign-out
 * reasons.
 */
namespace PrideZa.License
{
	public interface IIdeaLicenseStatus
	{
		bool IsValid
		{
			get;
		}

		string ErrorMessage
		{
			get;
		}

		SeatReservationInvalidityReason SeatReservationInvalidityReason
		{
			get;
		}

		SignOutReason SignOutReason
		{
			get;
		}
	}
}
