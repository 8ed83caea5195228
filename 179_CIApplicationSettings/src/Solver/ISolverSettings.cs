namespace CI.ApplicationSettings.Solver
{
	/// <summary>
	/// The solver's mesh sizes (in metres), minimal element and section counts and load increments.
	/// </summary>
	public interface ISolverSettings : ISettings
	{
		double CrtSectMeshMaxElemSize { get; set; }

		int CrtSectMeshMinElemNum { get; set; }

		double SteelSectMeshMaxElemSize { get; set; }

		int SteelSectMeshMinElemNum { get; set; }

		double LongDirMaxSectDist { get; set; }

		int LongDirMinSectNum { get; set; }

		int LoadIncremNum { get; set; }
	}
}
