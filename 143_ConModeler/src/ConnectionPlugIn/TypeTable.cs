/*
 * Maps record type names to the data classes used when recording or reading web-service data. The
 * static constructor registers each pair with WsDataRecorderTypeTable once, before the first
 * TypeTable instance is created or any of its own static members is used.
 */
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

namespace ConModeler.ConnectionPlugIn
{
	public class TypeTable : WsDataRecorderTypeTable
	{
		static TypeTable()
		{
			// Most keys are TypeIdent member names produced by ToString, so renaming an enum
			// member changes the registered key.
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnCodeSetup.ToString(), typeof(WsLibData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.Material.ToString(), typeof(MaterialData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnCss.ToString(), typeof(CrossSectionData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnBeam.ToString(), typeof(BeamData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnLoads.ToString(), typeof(LoadEffectData));
			// cnIForces and cnIForcesPercentage both map to InternalForcesData, so both kinds of
			// record load into the same class.
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnIForces.ToString(), typeof(InternalForcesData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnOpCommand.ToString(), typeof(OpCommandData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnReportSetup.ToString(), typeof(ReportSetupData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnBoltAssembly.ToString(), typeof(BoltAssemblyData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnHeader.ToString(), typeof(ConnectionHeaderData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnConParameters.ToString(), typeof(ParameterData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnParamModelLinks.ToString(), typeof(ParameterModelLink));
			// These keys are literal strings rather than TypeIdent names, so they must match the
			// recorded names exactly.
			WsDataRecorderTypeTable.RegistreType("cnDissipativeItem", typeof(DissipativeItemData));
			WsDataRecorderTypeTable.RegistreType("cnClippingBox", typeof(ClippingBoxData));
			WsDataRecorderTypeTable.RegistreType(TypeIdent.cnIForcesPercentage.ToString(), typeof(InternalForcesData));
			WsDataRecorderTypeTable.RegistreType("cnCostEstimationResults", typeof(CostEstimationResults));
		}
	}
}
