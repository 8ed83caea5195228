namespace PrideZa.Structure.Services.CalculationSettings
{
	using System;
	using System.Linq;

	/// <summary>
	/// Holds the global mesh settings.
	/// </summary>
	public class MeshSettings : IMeshSettings, ICloneable
	{
		public MeshSettings() { }

		public int AnchorLengthForStiffness { get; set; }

		/// <summary>
		/// Bolt preload factor for calculation of normal forces on bolts. Number from 0.0 - 1.0. Standard value is 0.7
		/// </summary>
		public double FactorPreloadBolt { get; set; }

		public int ChsDivision { get; set; }

		public double LimitStrain { get; set; }

		public double MaxSize { get; set; }

		public int Mdiv { get; set; }

		public double MinSize { get; set; }

		public int NumberIterations { get; set; }

		public int NumEdgeElement { get; set; }

		public int NumEdgeElementRhs { get; set; }

		public int RhsDivision { get; set; }

		public bool StopAtLimitStrain { get; set; }

		public bool StageAnalysis { get; set; }

        /// <summary>
        /// Number of element on profil edges
        /// </summary>
        public int Nep { get; set; }

		/// <summary>
		/// Default mesh settings.
		/// </summary>
		public static MeshSettings Default
		{
			get
			{
				// A new object on each read. FactorPreloadBolt 0.7 is the standard value named in
				// its summary, and MinSize 0.01 stays below MaxSize 0.05.
				return new MeshSettings()
				{
					AnchorLengthForStiffness = 8,
					ChsDivision = 64,
					FactorPreloadBolt = 0.7,
					LimitStrain = 0.05,
					MaxSize = 0.05,
					Mdiv = 6,
					MinSize = 0.01,
					NumEdgeElement = 8,
					NumEdgeElementRhs = 16,
					NumberIterations = 25,
					RhsDivision = 3,
					StopAtLimitStrain = false,
					StageAnalysis = false,
					Nep = 6
				};
			}
		}

		#region ICloneable

		/// <summary>
		/// A shallow copy copies every setting, because all the properties are int, double or bool.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}

		#endregion ICloneable
	}
}
