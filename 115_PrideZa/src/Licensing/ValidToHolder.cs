using System;
using PrideZa.License.Seat;

namespace Licensing
{
	/// <summary>
	/// Reads the seat token's ValidTo: when it expires.
	/// </summary>
	internal static class ValidToHolder
	{
		internal static DateTime Get(SeatToken token)
		{
			return token.ValidTo;
		}
	}
}
