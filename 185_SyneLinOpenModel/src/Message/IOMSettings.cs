namespace SyneLin.OpenModel.Message
{
	public class IOMSettings : IIOMSettings
	{
		public string FileName { get; set; }
		public CountryCode CountryCode { get; set; }
		public bool CreatedSuccessfully { get; set; }
	}
}
