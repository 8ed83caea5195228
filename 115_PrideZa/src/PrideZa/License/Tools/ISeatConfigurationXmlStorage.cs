namespace PrideZa.License.Tools
{
	/// <summary>
	/// Loads and stores seat configuration version 2 in XML.
	/// </summary>
	public interface ISeatConfigurationXmlStorage
	{
		/// <summary>
		/// HWKeyLocking connection properties.
		/// </summary>
		SeatConfigurationV2 LoadLicenseOptions();

		void StoreLicenseOptions(SeatConfigurationV2 seatConfiguration);
	}
}
