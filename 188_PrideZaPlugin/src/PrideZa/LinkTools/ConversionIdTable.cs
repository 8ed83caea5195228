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
		/// The open model id of the object; an object met for the first time gets the next id, or
		/// its host id (a member's ASId) where that is a whole number no other key holds: the links
		/// read the member ids of the checkbot's items back as host ids.
		/// </summary>
		public int GetPointId(string externalId)
		{
			if (!ContainsKey(externalId) && int.TryParse(externalId, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out int hostId) && hostId > 0 && GetSaveKey(hostId) == null)
				InitMerge(new System.Collections.Generic.List<ProjectItem> { new ProjectItem { Identifier = hostId, Name = externalId } });
			return MapId(externalId);
		}
	}
}
