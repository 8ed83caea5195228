namespace PrideZa.License.Seat.Ws
{
	/// <summary>
	/// What the licence web service clients of one program share.
	/// </summary>
	public interface IWsApiContext
	{
	}
}
