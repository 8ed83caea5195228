/*
 * Reasons a user was signed out; Undefined comes first, so it is the enum's default value.
 */
namespace PrideZa.License
{
	public enum SignOutReason
	{
		Undefined,
		NotSignedInYet,
		UserInitiated,
		SessionExpired,
		AccountDisabled,
		ForcedByAdmin,
	}
}
