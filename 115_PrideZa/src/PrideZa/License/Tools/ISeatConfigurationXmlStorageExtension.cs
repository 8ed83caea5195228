namespace PrideZa.License.Tools
{
	/// <summary>
	/// The seat configuration's file under the names that 115's licence configuration storage calls it by.
	/// </summary>
	public static class ISeatConfigurationXmlStorageExtension
	{
		/// <summary>
		/// Stores the seat configuration (<see cref="ISeatConfigurationXmlStorage.StoreLicenseOptions"/>).
		/// </summary>
		public static void Save(this ISeatConfigurationXmlStorage seatConfigurationXmlStorage, SeatConfigurationV2 seatConfiguration)
		{
			seatConfigurationXmlStorage.StoreLicenseOptions(seatConfiguration);
		}

		/// <summary>
		/// The stored seat configuration (<see cref="ISeatConfigurationXmlStorage.LoadLicenseOptions"/>).
		/// </summary>
		public static SeatConfigurationV2 Load(this ISeatConfigurationXmlStorage seatConfigurationXmlStorage)
		{
			return seatConfigurationXmlStorage.LoadLicenseOptions();
		}
	}
}
