/*
 * Holds the refresh token and the seat reservation token as read-write strings.
 */
namespace PrideZa.License
{
	public interface IIdeaLicenseStatusStorage
	{
		string RefreshToken
		{
			get;
			set;
		}

		string SeatReservationToken
		{
			get;
			set;
		}
	}
}
