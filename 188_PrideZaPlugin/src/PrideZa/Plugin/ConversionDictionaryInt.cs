namespace PrideZa.Plugin
{
	/// <summary>
	/// A conversion table keyed by the host's numbers (material indices); a project item has no
	/// number of the host, so merging project items adds no pair, only keeps their ids from new keys.
	/// </summary>
	[System.Serializable]
	public class ConversionDictionaryInt : ConversionDictionary<int>
	{
		protected override bool TryGetKey(ProjectItem item, out int key)
		{
			key = 0;
			return false;
		}
	}
}
