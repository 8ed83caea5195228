namespace SyneLin.MprlModel.CrossSections
{
	/// <summary>
	/// The dimensions of an angle section (legs B and D, thickness t, root radius rw, toe radius r2), in metres.
	/// </summary>
	public interface ICssDimensionAngle
	{
		double B { get; }

		double D { get; }

		double t { get; }

		double rw { get; }

		double r2 { get; }
	}
}
