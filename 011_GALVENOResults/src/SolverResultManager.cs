using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Results
{
	/// <summary>
	/// The result locations of one solver run by the kind of results; several kinds may share one
	/// location.
	/// </summary>
	public class SolverResultManager : ISolverResultManager
	{
		private readonly Dictionary<TypeResults, IResultsLocation> locations = new Dictionary<TypeResults, IResultsLocation>();

		/// <summary>
		/// A kind registered again takes the new location.
		/// </summary>
		public void RegistreResultsLocation(TypeResults typeResults, IResultsLocation resultsLocation)
		{
			locations[typeResults] = resultsLocation;
		}

		/// <summary>
		/// Null when no location holds that kind.
		/// </summary>
		public IResultsLocation GetResultsLocation(TypeResults typeResults)
		{
			IResultsLocation location;
			return locations.TryGetValue(typeResults, out location) ? location : null;
		}

		/// <summary>
		/// Clears each registered location once, however many kinds it holds.
		/// </summary>
		public void DeleteResults(string projectLocation)
		{
			foreach (IResultsLocation location in locations.Values.Distinct())
			{
				location.DeleteResults(projectLocation);
			}
		}
	}
}
