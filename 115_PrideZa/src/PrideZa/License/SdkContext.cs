namespace PrideZa.License
{
	/// <summary>
	/// The context that the licence web service clients of one program share.
	/// </summary>
	public class SdkContext
	{
	}
}
