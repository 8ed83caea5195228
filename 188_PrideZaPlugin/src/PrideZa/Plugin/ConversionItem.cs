namespace PrideZa.Plugin
{
	/// <summary>
	/// One pair of a conversion table: the host program's key and the open model's id.
	/// </summary>
	[System.Serializable]
	public class ConversionItem<TKey>
	{
		public TKey Key { get; set; }

		public int Id { get; set; }
	}
}
