/*
 * Declares a class whose only member is a parameterless constructor that does nothing, so it holds
 * no state and performs no update on any model.
 */
using GALVENO.StructModel.Common;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.BasicTypes;
using GALVENO.StructModel.Loadings;
using GALVENO.StructModel.StructuralElements;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure.SteelStructure;
using GALVENO.StructModel.Structure.ReinforcedConcreteStructure;
using GALVENO.StructModel.Loadings.Combination;
using GALVENO.StructModel.StructuralElements.ReinforcedConcrete;
using SyneLin.OpenModel;
using PrideZa.Diagnostics;
using GALVENO.Services.Common;
using SyneLin.OpenModelCreator;
using CI.ProjectData;
using SyneLin.OpenModel.SteelSection;
using SyneLin.OpenModel.Connection;
using GALVENO.StructModel.Structure.SteelStructure.SteelStructure;
using GALVENO.StructModel.Structure.SpatialStructure;
using SyneLin.OpenModel.Material;

namespace StructuralModelTools
{
	/// <summary>
	/// Having no fields means every instance is identical and creating one has no side effects.
	/// </summary>
	public class BucklingLengthUpdateIdea
	{
		public BucklingLengthUpdateIdea()
		{
		}
	}
}
