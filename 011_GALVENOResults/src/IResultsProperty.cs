using System;
using System.Windows.Data;

namespace GALVENO.Results
{
	/// <summary>
	/// One kind of result: its name, id, unit, scale factor and graph direction; two are equal
	/// where their ids are.
	/// </summary>
	public interface IResultsProperty : IEquatable<IResultsProperty>
	{
		string IdentString { get; set; }

		string Name { get; set; }

		int ID { get; set; }

		Guid Guid { get; set; }

		int magnitude { get; set; }

		bool Visible { get; set; }

		bool Enable { get; set; }

		IValueConverter Unit { get; set; }

		float Multiple { get; set; }

		GraphDirection GraphDirection { get; set; }

		IResultsPropertyConverter ResultsPropertyConverter { get; set; }
	}
}
