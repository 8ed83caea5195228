/*
 * Declares a private enum nested in RcsController that names which extreme to pick: either none,
 * or the minimum or maximum of each of N, Qy, Qz, Mx, My and Mz.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Concrete.SingleCheckProject.BuilderProxy;
using GALVENO.Concrete.SingleCheckProject.Data;
using GALVENO.Concrete.SingleCheckProject.Data.Failure;
using GALVENO.Concrete.SingleCheckProject.ResultServices;
using GALVENO.Concrete.SingleCheckProject.ResultServices.Proxy;
using GALVENO.Concrete.SingleCheckProject.Setup;
using GALVENO.Concrete.SingleCheckProject.VisualModel;
using CI.DataModel;
using GALVENO.Global;
using GALVENO.ServicePresentationManager;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Element;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Metadata;
using GALVENO.Services.NanoCad;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Prestress;
using GALVENO.ServicesPresentation;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.CrossSectionCalc;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Metadata;
using GALVENO.StructModel.Structure;
using SyneLin.ConcreteBuilder;
using SyneLin.StructModel.Libraries;
using SyneLin.StructModel.Libraries.ConstructionStage;
using CI.Common;
using GALVENO.Geometric2D;
using GALVENO.ReinforcedSection.Reinforcement;
using GALVENO.StructModel.StructureFeatures.DoubleCurvedBridge;
using SyneLin.OpenModel;
using PrideZa.Diagnostics;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Controller for project created in Visual designer
	/// </summary>
	internal partial class RcsController
	{
		#region Internal Methods

		private enum ExtremeType
		{
			/// <summary>
			/// none is the first member, so it has the value 0 and is the default of any unset
			/// field or variable of this enum, meaning no extreme is selected.
			/// </summary>
			none,

			/// <summary>
			/// Members come in pairs, each min directly followed by its max, in the order N, Qy,
			/// Qz, Mx, My, Mz. Their implicit values run from 1 (minN) to 12 (maxMz), so inserting
			/// or reordering members shifts the number behind every later name.
			/// </summary>
			minN,
			maxN,
			minQy,
			maxQy,
			minQz,
			maxQz,
			minMx,
			maxMx,
			minMy,
			maxMy,
			minMz,
			maxMz
		}
		#endregion
	}
}
