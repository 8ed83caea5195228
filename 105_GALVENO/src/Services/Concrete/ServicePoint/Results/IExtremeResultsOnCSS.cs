using System.Collections.Generic;
using CI.Common;
using GALVENO.Concrete.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The results in the points of a section under one combination: the plane of strain, the
	/// result in each component, and the extreme ones (the most compressed and the most tensioned
	/// concrete, the most tensioned tendon and the most strained bar).
	/// </summary>
	public interface IExtremeResultsOnCSS
	{
		/// <summary>Gets the plane of strain.</summary>
		PlaneDeformation PlaneDeformation { get; }

		/// <summary>Gets the result in each component (concrete points, bars).</summary>
		IList<IResultComponentBase> ComponentResults { get; }

		/// <summary>Gets the concrete point with the greatest compression.</summary>
		IResultCheckPoint Epscc { get; }

		/// <summary>Gets the concrete point with the greatest tension.</summary>
		IResultCheckPoint Epsct { get; }

		/// <summary>Gets the tendon with the greatest tension.</summary>
		IResultCheckPoint Epstt { get; }

		/// <summary>Gets the bar (not a tendon) with the greatest strain against its limit.</summary>
		IResultCheckPoint Epsr { get; }

		/// <summary>Gets the concrete component that holds the most compressed point (null where the section has no concrete result).</summary>
		IResultPolygonComponent ResultComponentWithEpscc { get; }

		/// <summary>Gets the bar (not a tendon) with the greatest strain against its limit, as its component.</summary>
		IResultReinforcementComponent ResultComponentWithEpsr { get; }

		/// <summary>Gets the tendon with the greatest tension, as its component.</summary>
		IResultTendonComponent ResultComponentWithEpstt { get; }

		/// <summary>Gets whether the results lie in more than one concrete component (polygon) of the section.</summary>
		bool DoesTheCrossSectionContainMoreThanOneConcreteComponent { get; }

		/// <summary>Gets the construction phases (stages) the component results belong to, in ascending order.</summary>
		IList<int> ListOfPhases { get; }

		/// <summary>Gets the results of the components of one construction phase under the same plane of strain.</summary>
		IExtremeResultsOnCSS GetResultAccordingToPhase(int phase);

		/// <summary>Gets the component results of the given kind (concrete polygons, bars, tendons).</summary>
		IEnumerable<T> SelectComponent<T>() where T : IResultComponentBase;
	}
}
