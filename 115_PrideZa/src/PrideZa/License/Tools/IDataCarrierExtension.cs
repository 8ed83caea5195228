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
		}
	}
}
