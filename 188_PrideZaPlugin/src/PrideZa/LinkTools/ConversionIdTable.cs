namespace PrideZa.LinkTools
{
	using PrideZa.Plugin;

	/// <summary>
	/// Maps the ids of a CAD link's objects (handles, coordinates of points, joined beam ids of a
	/// connection) to open model ids, so that one object keeps its id from export to export.
	/// </summary>
	[System.Serializable]
	public class ConversionIdTable : ConversionDictionaryString
	{
		/// <summary>
		/// The open model id of the object; an object met for the first time gets the next id.
		/// </summary>
		public int GetPointId(string externalId) => MapId(externalId);
	}
}
