/*
 * Reasons a seat reservation became invalid; Undefined comes first, so it is the enum's default
 * value.
 */
namespace PrideZa.License
{
	public enum SeatReservationInvalidityReason
	{
		Undefined,
		UserInitiated,
		RequestedFeaturesChanged,
		SessionSignedOut,
		ReservationExpired,
		ForcedByAdmin,
	}
}
