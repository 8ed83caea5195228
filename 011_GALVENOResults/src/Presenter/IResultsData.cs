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

		/// <summary>The plates' values, by element (the connection app's data service reads them).</summary>
		IDictionary<int, IMember2DResultValue> Member2DResultsValue { get; }

		/// <summary>Forgets the values read, as the connection editor does before a new analysis.</summary>
		void ClearValues();
	}
}
