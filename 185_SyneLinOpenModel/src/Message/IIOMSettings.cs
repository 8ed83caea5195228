namespace SyneLin.OpenModel.Message
{
	public interface IIOMSettings
	{
		string FileName { get; set; }
		CountryCode CountryCode { get; set; }
		bool CreatedSuccessfully { get; set; }
	}
}
