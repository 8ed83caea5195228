using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load case of the structural model, in a load group.
	/// </summary>
	public interface ILoadCase : IModelItem
	{
		/// <summary>Gets or sets the description of the load case.</summary>
		string Description { get; set; }

		/// <summary>Gets or sets the load group the case belongs to.</summary>
		ILoadGroup LoadGroup { get; set; }

		/// <summary>Gets or sets the kind of the load case.</summary>
		LoadCaseType LoadType { get; set; }

		/// <summary>Gets or sets what the case stands for within its kind.</summary>
		LoadCaseSubType Type { get; set; }

		/// <summary>Gets or sets the loads of the case on lines (members, edges).</summary>
		System.Collections.Generic.IList<ILoadOnLine> LoadsOnLine { get; set; }

		/// <summary>Gets or sets the loads of the case on surfaces.</summary>
		System.Collections.Generic.IList<ILoadOnSurface> LoadsOnSurface { get; set; }

		/// <summary>Gets or sets the loads of the case in points.</summary>
		System.Collections.Generic.IList<ILoadInPoint> LoadsInPoint { get; set; }

		/// <summary>Gets or sets the point loads of the case on lines.</summary>
		System.Collections.Generic.IList<IPointLoadOnLine> PointLoadsOnLine { get; set; }

		/// <summary>Gets the imperfections of the case (020's ConnectionReducer2 replaces an edited one by its id).</summary>
		System.Collections.Generic.IList<IImperfection> ImperfectionCases { get; set; }

		/// <summary>Gets a value indicating whether the case is the self weight.</summary>
		bool IsSelfWeight { get; }

		/// <summary>Gets a value indicating whether the case is a standard permanent case.</summary>
		bool IsPermanentStandard { get; }

		/// <summary>Gets a value indicating whether the case is a standard variable case.</summary>
		bool IsVariableStandard { get; }

		/// <summary>Gets a value indicating whether the case is the permanent prestressing.</summary>
		bool IsPermanentPrestressing { get; }

		/// <summary>Gets a value indicating whether the case prestresses pretensioned tendons.</summary>
		bool IsPermanentPrestressingPretensioned { get; }

		/// <summary>Gets a value indicating whether the case prestresses post-tensioned tendons.</summary>
		bool IsPermanentPrestressingPosttensioned { get; }
	}
}
