namespace CI.CalcServices.Servises.ConcSectionCalcService
{
	/// <summary>
	/// A part of a section taken as a point: its place (y, z), area and diameter (0 for concrete).
	/// </summary>
	internal struct SectionFibre
	{
		public SectionFibre(double y, double z, double area, double diameter)
		{
			this.Y = y;
			this.Z = z;
			this.Area = area;
			this.Diameter = diameter;
		}

		public double Y { get; }

		public double Z { get; }

		public double Area { get; }

		public double Diameter { get; }
	}
}
