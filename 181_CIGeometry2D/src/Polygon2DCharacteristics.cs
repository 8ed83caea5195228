namespace CI.Geometry2D
{
	/// <summary>
	/// Works out the characteristics of the area that a polygon encloses.
	/// </summary>
	public static class Polygon2DCharacteristics
	{
		public static void Calculate(IPolygon2D polygon, out Characteristics.Characteristics characteristics)
		{
			characteristics = new Characteristics.Characteristics();
			characteristics.AddPolygon(polygon, 1.0);
		}
	}
}
