namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The kind of quantity that a property holds, for the editors that show it in units.
	/// </summary>
	public enum UnitConverterType
	{
		/// <summary>A length.</summary>
		Length,

		/// <summary>A distance.</summary>
		Distance,

		/// <summary>An angle.</summary>
		Angle,

		/// <summary>The angle of a layer.</summary>
		LayerAngle,

		/// <summary>The diameter of a mandrel.</summary>
		DiameterOfMandrel,
	}
}
