using System.Collections.Generic;
using CI.Geometry3D;

namespace GALVENO.Results.Presenter
{
	/// <summary>
	/// Results read for drawing: the settings they were read with, their range and the displaced
	/// node positions.
	/// </summary>
	public interface IResultsData
	{
		IResultsSettings ResultsSettings { get; set; }

		double MinValue { get; set; }

		double MaxValue { get; set; }

		IDictionary<int, IPoint3D> NodesDxyz { get; set; }
	}
}
