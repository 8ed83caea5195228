namespace CI.Geometry2D
{
	/// <summary>
	/// A material's stress-strain curve at one temperature: the curve's points in order and the
	/// temperature they hold for.
	/// </summary>
	public interface ITemperatureCurve2D : IPolygon2D
	{
		/// <summary>
		/// The temperature of the curve.
		/// </summary>
		double Temperature { get; set; }

		/// <summary>
		/// The temperature of the curve as the checks of the thermal diagrams read it.
		/// </summary>
		double TemperatureC { get; }
	}
}
