namespace PrideZa.License.Tools
{
	/// <summary>
	/// The carried values under the name that 115's seat licence client writes them by.
	/// </summary>
	public static class IDataCarrierExtension
	{
		extension(IDataCarrier dataCarrier)
		{
			/// <summary>
			/// The values keyed by number (<see cref="IDataCarrier.Data"/>).
			/// </summary>
			public System.Collections.Generic.IDictionary<int, object> RegistryValues => dataCarrier.Data;

			/// <summary>
			/// The values that tag what is logged of the licence work (115's token logging): the
			/// same values keyed by number (<see cref="IDataCarrier.Data"/>).
			/// </summary>
			public System.Collections.Generic.IDictionary<int, object> LogContext => dataCarrier.Data;
		}

		/// <summary>
		/// Sets the value under the number in the log context (<c>LogContext</c>), replacing the one there.
		/// </summary>
		public static void SetValue(this System.Collections.Generic.IDictionary<int, object> logContext, int key, object value)
		{
			logContext[key] = value;
		}
	}
}
