namespace GALVENO.Results
{
	/// <summary>
	/// A plane of strain over a section: the strain at its origin and the curvatures about y and z.
	/// </summary>
	public struct PlaneOfDeformation
	{
		public PlaneOfDeformation(double epsX, double epsY, double epsZ)
		{
			this.EpsX = epsX;
			this.EpsY = epsY;
			this.EpsZ = epsZ;
		}

		public double EpsX { get; }

		public double EpsY { get; }

		public double EpsZ { get; }
	}
}
