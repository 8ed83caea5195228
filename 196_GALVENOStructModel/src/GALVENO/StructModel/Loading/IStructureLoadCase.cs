using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load case of a substructure: the loads along its members' lines and the point loads on
	/// them.
	/// </summary>
	public interface IStructureLoadCase : IModelItem
	{
		/// <summary>Gets or sets the loads along lines.</summary>
		IList<ILoadOnLine> LoadsOnLine { get; set; }

		/// <summary>Gets or sets the point loads on lines.</summary>
		IList<IPointLoadOnLine> PointLoadsOnLine { get; set; }

		/// <summary>Gets or sets the check the load case is meant for.</summary>
		Types.LoadCaseCheckType CheckType { get; set; }
	}
}
