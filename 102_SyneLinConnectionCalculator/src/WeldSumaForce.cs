namespace SyneLin.ConnectionCalculator
{
	using System.Windows.Media.Media3D;

    /// <summary>
    /// Class WeldSumaForce to keep sum of forces
    /// </summary>
    public class WeldSumaForce
	{
		/// <summary>
		/// _forcePlus
		/// </summary>
		private Vector3D forcePlus;

		/// <summary>
		/// _forceMinus
		/// </summary>
		private Vector3D forceMinus;

		/// <summary>
		/// _plus
		/// </summary>
		private double plus;

		/// <summary>
		/// _minus
		/// </summary>
		private double minus;

		/// <summary>
		/// _areaPlus
		/// </summary>
		private double areaPlus;

		/// <summary>
		/// _areaMinus
		/// </summary>
		private double areaMinus;

		/// <summary>
		/// _area
		/// </summary>
		private double area;

		/// <summary>
		/// _lengthPlus
		/// </summary>
		private double lengthPlus;

		/// <summary>
		/// _lengthMinus
		/// </summary>
		private double lengthMinus;

		/// <summary>
		/// Initializes a new instance of the <see cref="WeldSumaForce"/> class.
		/// </summary>
		public WeldSumaForce()
		{
			// Vector3D is a struct, so the accumulators must stay fields: "+=" on a component of a
			// field updates it in place, while the same on a property would change only a copy.
			this.forcePlus = new Vector3D();
			this.forceMinus = new Vector3D();
			this.plus = 0;
			this.minus = 0;
			this.areaPlus = 0;
			this.areaMinus = 0;
			this.area = 0;
			this.lengthPlus = 0;
			this.lengthMinus = 0;
		}

		/// <summary>
		/// Method to add forces
		/// </summary>
		/// <param name="elementForce">Element force</param>
		/// <param name="elementWeldArea">Element weld area</param>
		/// <param name="length">Length of element</param>
		public void AddSumaForces(double[] elementForce, double elementWeldArea, double length)
		{
			// Only a strictly positive Z force counts as the plus side; an element with Z exactly
			// zero is added to the minus side.
			if (elementForce[2] > 0.0)
			{
				this.forcePlus.X += elementForce[0];
				this.forcePlus.Y += elementForce[1];
				this.forcePlus.Z += elementForce[2];
				this.areaPlus += elementWeldArea;
				this.lengthPlus += length;
			}
			else
			{
				this.forceMinus.X += elementForce[0];
				this.forceMinus.Y += elementForce[1];
				this.forceMinus.Z += elementForce[2];
				this.areaMinus += elementWeldArea;
				this.lengthMinus += length;
			}

			// This running sum collects only the X component of every element, from both sides,
			// and is used only by CalculateStressesTaux.
			this.plus += elementForce[0];
			this.area += elementWeldArea;
		}

		/// <summary>
		/// Method to calculate stresses in "plus"
		/// </summary>
		/// <param name="sigmaPerpendicular">Sigma perpendicular</param>
		/// <param name="taux">Tau x</param>
		/// <param name="tauy">Tau y </param>
		public void CalculateStressesPositive(ref double sigmaPerpendicular, ref double taux, ref double tauy)
		{
			// If the plus side has no real area, the ref arguments are left as the caller passed
			// them, so callers should initialise them.
			if (this.areaPlus > 1e-6)
			{
				// Each stress is the summed force over the summed area, e.g. Z = 1200 on area
				// 0.004 gives 300000.
				sigmaPerpendicular = this.forcePlus.Z / this.areaPlus;
				taux = this.forcePlus.X / this.areaPlus;
				tauy = this.forcePlus.Y / this.areaPlus;
			}
		}

		/// <summary>
		/// Method to calculate stresses in "minus"
		/// </summary>
		/// <param name="sigmaPerpendicular">Sigma perpendicular</param>
		/// <param name="taux">Tau x</param>
		/// <param name="tauy">Tau y </param>
		public void CalculateStressesNegative(ref double sigmaPerpendicular, ref double taux, ref double tauy)
		{
			if (this.areaMinus > 1e-6)
			{
				sigmaPerpendicular = this.forceMinus.Z / this.areaMinus;
				taux = this.forceMinus.X / this.areaMinus;
				tauy = this.forceMinus.Y / this.areaMinus;
			}
		}

		/// <summary>
		/// Method to calculate stresses in "Taux"
		/// </summary>
		/// <param name="taux">Tau x</param>
		public void CalculateStressesTaux(ref double taux)
		{
			// Unlike the side methods there is no area guard; with no elements added this is 0/0
			// and gives NaN, since double division does not throw.
			taux = this.plus / this.area;
		}

		/// <summary>
		/// Gets area plus
		/// </summary>
		public double Areap
		{
			get { return this.areaPlus; }
		}

		/// <summary>
		/// Gets area minus
		/// </summary>
		public double Aream
		{
			get { return this.areaMinus; }
		}

		/// <summary>
		/// Gets forcePlus
		/// </summary>
		public Vector3D ForcePlus
		{
			// Returns a copy of the struct; changing it does not alter the stored sum.
			get { return this.forcePlus; }
		}

		/// <summary>
		/// Gets force minus
		/// </summary>
		public Vector3D ForceMinus
		{
			get { return this.forceMinus; }
		}

		/// <summary>
		/// Gets length plus
		/// </summary>
		public double LengthPlus
		{
			get { return this.lengthPlus; }
		}

		/// <summary>
		/// Gets length minus
		/// </summary>
		public double LengthMinus
		{
			get { return this.lengthMinus; }
		}

		/// <summary>
		/// Method to calc intensity
		/// </summary>
		public void CalcIntensity()
		{
			// This overwrites the summed forces with force per unit length, e.g. Z = 1200 over
			// length 0.3 becomes 4000. Stresses computed afterwards would use these per-length
			// values, and a second call divides again.
			if (this.lengthPlus > 1e-6)
			{
				this.forcePlus = this.forcePlus / this.lengthPlus;
			}

			if (this.lengthMinus > 1e-6)
			{
				this.forceMinus = this.forceMinus / this.lengthMinus;
			}
		}
	}
}
