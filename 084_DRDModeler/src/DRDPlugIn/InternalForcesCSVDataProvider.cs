namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Keys of the internal forces read from a CSV file.
	/// </summary>
	public static class InternalForcesCSVDataProvider
	{
		/// <summary>
		/// The beam's key: its name followed by the end (beginning or end) the forces stand at, so
		/// the two ends of one beam give different keys.
		/// </summary>
		public static string GetHashBeamName(string beamName, string beamBegEnd)
		{
			return beamName + beamBegEnd;
		}
	}
}
