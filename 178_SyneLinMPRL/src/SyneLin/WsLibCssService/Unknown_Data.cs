using SyneLin.WsLib;

namespace SyneLin.WsLibCssService
{
	/// <summary>Reads a cross-section library item back from the binary stream that <see cref="LibItemData.ToStreamCSS"/> writes.</summary>
	public static class Unknown_Data
	{
		public static LibItemData FromStreamToCSS(byte[] data)
		{
			return SyneLin.Common.DataSerializer<LibItemData>.ReadBIN(data);
		}
	}
}
