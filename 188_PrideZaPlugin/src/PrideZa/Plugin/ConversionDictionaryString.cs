namespace PrideZa.Plugin
{
	/// <summary>
	/// A conversion table keyed by the host's names (members, points, cross-sections, materials);
	/// a project item stands under its name.
	/// </summary>
	[System.Serializable]
	public class ConversionDictionaryString : ConversionDictionary<string>
	{
		protected override bool TryGetKey(ProjectItem item, out string key)
		{
			key = item.Name;
			return key != null;
		}
	}
}
