using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.Diagnostics;

namespace AnalysisModelCreator
{
	/// <summary>
	/// The dispatcher's own state that its pieces share: the id counters of the analysis model's items
	/// (restarted by ResetIds), the maps of the nonlinear model, the mesh setup and the log.
	/// </summary>
	public partial class StructuralAnalysisDispatch
	{
		protected IIdeaLogger logger = IdeaDiagnostics.GetLogger("analysismodel.creator");

		/// <summary>The first id of the 1D elements of this generation.</summary>
		protected int originElemen1DId;

		protected int lastElemen1DId;

		protected int lastMaterialId;

		protected int lastPropertyId;

		protected int lastElementListId;

		protected int coord2RId;

		protected int rbeId;

		/// <summary>The setup that the model is meshed with (null: the defaults).</summary>
		protected IMeshSetup meshSetup;

		/// <summary>The nonlinear model's section materials, parts and imperfections.</summary>
		protected ImperfectionMap imperfectionMap;

		/// <summary>The nonlinear model's physical types of 1D elements, by section and imperfection.</summary>
		protected IDictionary<ElementKey, PhysicalType1DComp> physicalTypesByKey;

		/// <summary>The points of the members' segments as moved by the initial imperfections.</summary>
		protected IDictionary<IPoint3D, IPoint3D> pointMap;

		/// <summary>The ids of the plates modelled as rigid (null: none).</summary>
		protected ICollection<int> rigidPlates;

		/// <summary>The plate materials by thickness, for a material that is not in the material map (null: none).</summary>
		protected IDictionary<IMaterial, IDictionary<double, MaterialIso>> mapMaterialsThickness;

		/// <summary>The thickness that a plate's material is looked up with, by the plate's id (null: its own).</summary>
		protected IDictionary<int, double> mapThicknessPlateBeams;
	}
}
