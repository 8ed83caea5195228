namespace CI.ApplicationSettings.Solver
{
	/// <summary>
	/// The solver's settings as saved in the project's settings file.
	/// </summary>
	public class SolverSettings : ISolverSettings
	{
		public double CrtSectMeshMaxElemSize { get; set; }

		public int CrtSectMeshMinElemNum { get; set; }

		public double SteelSectMeshMaxElemSize { get; set; }

		public int SteelSectMeshMinElemNum { get; set; }

		public double LongDirMaxSectDist { get; set; }

		public int LongDirMinSectNum { get; set; }

		public int LoadIncremNum { get; set; }

		public CI.Units.EUnitSystem UnitSystem { get; set; }

		public SettingsType GetSettingsType() => SettingsType.Solver;
	}
}
