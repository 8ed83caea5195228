using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load case of a substructure: a load case of the model (110's StructureLoadingBuilder hands
	/// it on as one), with the point loads on its members' lines.
	/// </summary>
	public interface IStructureLoadCase : ILoadCase
	{
		/// <summary>Gets or sets the point loads on lines.</summary>
		IList<IPointLoadOnLine> PointLoadsOnLine { get; set; }

		/// <summary>Gets or sets the check the load case is meant for.</summary>
		Types.LoadCaseCheckType CheckType { get; set; }
	}
}
