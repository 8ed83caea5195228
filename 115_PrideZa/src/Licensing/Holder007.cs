using System;
using PrideZa.License.Seat;

namespace Licensing
{
	/// <summary>
	/// Reads the seat token's ValidFrom: when it becomes valid.
	/// </summary>
	internal static class Holder007
	{
		internal static DateTime Get(SeatToken token)
		{
			return token.ValidFrom;
		}
	}
}
