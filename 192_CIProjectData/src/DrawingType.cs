namespace CI.ProjectData
{
	/// <summary>
	/// How the design groups are drawn in a report.
	/// </summary>
	public enum DrawingType
	{
		/// <summary>Not drawn.</summary>
		None,

		/// <summary>The standard drawing.</summary>
		Standard,

		/// <summary>A detailed drawing.</summary>
		Detailed,

		/// <summary>A drawing on an A4 sheet.</summary>
		DIN_A_4,
	}
}
