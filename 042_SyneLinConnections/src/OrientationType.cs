namespace SyneLin.Connections
{
	/// <summary>
	/// Stored as a short, so values start at zero: GlobalX is 0, GlobalZ is 2.
	/// </summary>
	public enum OrientationType : short
	{
		/// <summary>
		/// Global X direction
		/// </summary>
		GlobalX,
		/// <summary>
		/// Global Y direction
		/// </summary>
		GlobalY,
		/// <summary>
		/// Global Z direction
		/// </summary>
		GlobalZ
	}
}
