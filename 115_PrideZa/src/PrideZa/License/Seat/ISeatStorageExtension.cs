namespace PrideZa.License.Seat
{
	/// <summary>
	/// The seat storage under the names that 115's seat licence client reads and writes it by:
	/// the current (version 2) token as a property, the token an earlier run persisted (version 1).
	/// </summary>
	public static class ISeatStorageExtension
	{
		extension(ISeatStorage seatStorage)
		{
			/// <summary>
			/// The current seat token (<see cref="ISeatStorage.LoadSeatTokenV2"/>, <see cref="ISeatStorage.SaveSeatTokenV2"/>).
			/// </summary>
			public SeatToken SeatToken
			{
				get { return seatStorage.LoadSeatTokenV2(); }
				set { seatStorage.SaveSeatTokenV2(value); }
			}

			/// <summary>
			/// The token an earlier run persisted (<see cref="ISeatStorage.LoadSeatTokenV1"/>).
			/// </summary>
			public SeatToken PersistedSeatToken => seatStorage.LoadSeatTokenV1();
		}

		/// <summary>
		/// Clears the token an earlier run persisted (<see cref="ISeatStorage.ClearSeatTokenV1"/>).
		/// </summary>
		public static void RemovePersistedSeatToken(this ISeatStorage seatStorage)
		{
			seatStorage.ClearSeatTokenV1();
		}
	}
}
