namespace SyneLin.TeklaLink.UI
{
	/// <summary>
	/// One connection project exported from the Tekla model: the file that holds it.
	/// </summary>
	public class ConnectionVM
	{
		public ConnectionVM(string fileName)
		{
			FileName = fileName;
		}

		public string FileName { get; }
	}
}
