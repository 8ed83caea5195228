/*
 * Fills an analysis model's mesh setup from the user's connection setup and the connection header.
 * SetMeshData copies the general values one by one and then calls SetCodevalues and
 * GetMaterialFyFactor, which pick design-code-specific factors by testing the runtime interface of
 * SteelSetup (typed here through the ISteelSetup alias for IModelItem). When the setup object does
 * not match the interface expected for the header's design code, SetCodevalues writes nothing and
 * GetMaterialFyFactor returns 1.0.
 */
using AnalysisModel;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using AnalysisModelCreatorConnection.Helpers;
using GALVENO.Services.DesignCodes.Steel;
using GALVENO.Services.Setup.Steel.American;
using GALVENO.Services.Setup.Steel.AUS;
using GALVENO.Services.Setup.Steel.Canada;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Setup.Steel.IND;
using GALVENO.Services.Setup.Steel.RUS;
using ConnectionCalculator;
using ConModeler.ConnectionPlugIn.DataContract;
using ISteelSetup = CI.DataModel.IModelItem;

namespace ConModeler.ConnectionPlugIn
{
	public static class ConnectionSetupHelper
	{
		/// <summary>
		/// Extension method that writes into analysisModel.MeshSetupData in place. Most fields are
		/// straight copies; the derived ones are the limit strain default, the fixed AddBoreHoles
		/// flag, the plastic-weld flag and the material factor.
		/// </summary>
		public static void SetMeshData(this IAnalysisModel analysisModel, IConnectionSetup connectionSetup, ConnectionDataContract connectionWsData)
		{
			// The element size takes MinSize; the setup supplies no separate element size.
			analysisModel.MeshSetupData.ElementSize = connectionSetup.MinSize;
			analysisModel.MeshSetupData.MinSize = connectionSetup.MinSize;
			analysisModel.MeshSetupData.MaxSize = connectionSetup.MaxSize;
			analysisModel.MeshSetupData.NumEdgeElement = connectionSetup.NumElement;
			analysisModel.MeshSetupData.NumEdgeElementRhs = connectionSetup.NumElementRhs;
			// A limit of 0 or below is replaced by 1e-5; for example 0 becomes 1e-5 while 0.05 is
			// kept.
			analysisModel.MeshSetupData.LimitStrain = (connectionSetup.LimitPlasticStrain > 0) ? connectionSetup.LimitPlasticStrain : 1e-5;  //set default GUI limit plastic strain = 1e-5
			analysisModel.MeshSetupData.StopAtLimitStrain = connectionSetup.StopAtLimitStrain;
			analysisModel.MeshSetupData.AnchorLengthForStiffness = connectionSetup.AnchorLengthForStiffness;
			analysisModel.MeshSetupData.NumberIterations = connectionSetup.NumberIterations;
			analysisModel.MeshSetupData.Mdiv = connectionSetup.Mdiv;
			// Always true here, whatever the setup holds.
			analysisModel.MeshSetupData.AddBoreHoles = true;
			analysisModel.MeshSetupData.SizeRefinement = connectionSetup.SizeRefinement;
			analysisModel.MeshSetupData.PlateThicknessBoltCoeff = connectionSetup.PlateThicknessBoltCoeff;
			analysisModel.MeshSetupData.PlateThicknessWeldCoeff = connectionSetup.PlateThicknessWeldCoeff;
			analysisModel.MeshSetupData.ShearGapSize = connectionSetup.ShearGapSize;
			analysisModel.MeshSetupData.BaseMetal = connectionSetup.BaseMetalCapacity;
			analysisModel.MeshSetupData.RigidBP = connectionSetup.RigidBP;
			analysisModel.MeshSetupData.LimitDeformationCheck = connectionSetup.LimitDeformationCheck;
			analysisModel.MeshSetupData.AnalysisGNL = connectionSetup.AnalysisGNL;
			analysisModel.MeshSetupData.ApplyGeneralDiagram = connectionSetup.ApplyGeneralDiagram;
			analysisModel.MeshSetupData.Kt = connectionSetup.Kt;
			analysisModel.MeshSetupData.Ktn = connectionSetup.Ktn;
			analysisModel.MeshSetupData.Flt = connectionSetup.Flt;
			analysisModel.MeshSetupData.Ks = connectionSetup.Ks;
			analysisModel.MeshSetupData.Ksn = connectionSetup.Ksn;
			analysisModel.MeshSetupData.Fls = connectionSetup.Fls;
			// The header enums are stored as their integer values.
			analysisModel.MeshSetupData.AnalysisCheck = (int)connectionWsData.HeaderData.AnalysisCheck;            
			analysisModel.MeshSetupData.DesignCode = (int)connectionWsData.HeaderData.DesignCode;
			analysisModel.MeshSetupData.DesignSubcode = (int)connectionWsData.HeaderData.DesignSubcode;
			// True only for PlasticWeldResistance; any other weld evaluation mode gives false.
			analysisModel.MeshSetupData.ApplyPlasticWeldElements = connectionSetup.WeldEvaluationData == WeldEvaluation.PlasticWeldResistance;
			// Computed per design code; see GetMaterialFyFactor for the values and the 1.0
			// fallback.
			analysisModel.MeshSetupData.MaterialFyFactor = GetMaterialFyFactor(connectionSetup, connectionWsData.HeaderData);			

			analysisModel.MeshSetupData.WeldEccFactor = connectionSetup.WeldEccFactor;
			analysisModel.MeshSetupData.WeldEpsFactor = connectionSetup.WeldEpsFactor;
			analysisModel.MeshSetupData.FrictionCoefficientPbolt = connectionSetup.FrictionCoefficientPbolt;
			analysisModel.MeshSetupData.FactorPreloadBolt = connectionSetup.FactorPreloadBolt;
			analysisModel.MeshSetupData.RhsDivision = connectionSetup.DivisionRectangularTubes;
			analysisModel.MeshSetupData.WeldRefFactor = connectionSetup.WeldRefFactor;
			analysisModel.MeshSetupData.DecreasingFtrd = connectionSetup.DecreasingFtrd;

			// Runs after the general copy and only writes the code-specific fields of the matching
			// branch; fields a branch leaves out keep whatever value the mesh setup already held.
			SetCodevalues(analysisModel.MeshSetupData, connectionSetup, connectionWsData.HeaderData);

			analysisModel.MeshSetupData.Multiply = connectionSetup.Multiply;
			analysisModel.MeshSetupData.Nep = connectionSetup.Nep;
		}

		/// <summary>
		/// Exactly one branch runs, picked by DesignCode; the final else handles every code not
		/// listed above and expects a Eurocode-style setup.
		/// </summary>
		private static void SetCodevalues(IMeshSetup meshSetup, IConnectionSetup connectionSetup, ConnectionHeaderData headerData)
		{
			ISteelSetup steelSetup = connectionSetup.SteelSetup;
			if (headerData.DesignCode == CodeType.AUS)
			{
				if (steelSetup is ISteelSetupAUS instanceAUS)
				{
					meshSetup.FilletWelds = instanceAUS.Weld_Fiw;
				}
			}
			else if (headerData.DesignCode == CodeType.CAN)
			{
			    if (steelSetup is ISteelSetupCanada instanceCAN)
			    {
			        meshSetup.FilletWelds = instanceCAN.Weld_Fiw;
			    }
			}
			else if (headerData.DesignCode == CodeType.IBA)
			{
				if (steelSetup is ISteelSetupAISC instanceAISC)
				{
					meshSetup.ReductionFactorTension = instanceAISC.ReductionFactorTension;
					meshSetup.ReductionFactorShear = instanceAISC.ReductionFactorShear;

					// ASD subcodes store the reciprocal of Omega for fillet welds (Omega 2.0 gives
					// 0.5), while BoltSlipRes_Phi receives the Omega value itself. For any subcode
					// not listed, only the two reduction factors are set.
					if (headerData.DesignSubcode == AmericanSubcode.ASD89)
					{
						meshSetup.FilletWelds = 1 / instanceAISC.FilletWelds_Omega;
						meshSetup.BoltSlipRes_Phi = instanceAISC.BoltSlipRes_Omega;
					}
					else if (headerData.DesignSubcode == AmericanSubcode.ASD14)
					{
						meshSetup.FilletWelds = 1 / instanceAISC.FilletWelds_Omega;
						meshSetup.BoltSlipRes_Phi = instanceAISC.BoltSlipRes_Omega;
					}
					else if (headerData.DesignSubcode == AmericanSubcode.LRFD93)
					{
						// LRFD subcodes pass the Phi factors through unchanged.
						meshSetup.FilletWelds = instanceAISC.FilletWelds_Phi;
						meshSetup.BoltSlipRes_Phi = instanceAISC.BoltSlipRes_Phi;
					}
					else if (headerData.DesignSubcode == AmericanSubcode.LRFD05)
					{
						meshSetup.FilletWelds = instanceAISC.FilletWelds_Phi;
						meshSetup.BoltSlipRes_Phi = instanceAISC.BoltSlipRes_Phi;
					}
				}
			}
			else if (headerData.DesignCode == CodeType.RUS)
			{
				if (steelSetup is ISteelSetupRUS instanceRUS)
				{
					meshSetup.FilletWelds = instanceRUS.Weld_Fiw;
					meshSetup.ServiceFactor = instanceRUS.Structural_Fi;
					// The two SNIP enums are stored as their integer values.
					meshSetup.WeldingType = (int)connectionSetup.WeldingTypeSNIP;
					meshSetup.PboltLoadType = (int)connectionSetup.PreloadedBoltsLoadTypeSNIP;
				}
			}
			else if (headerData.DesignCode == CodeType.SNI)
			{
				// Set without looking at SteelSetup, so any setup type is accepted for this code.
				meshSetup.ServiceFactor = 1.0;
			}
			else if (headerData.DesignCode == CodeType.IND)
			{
				if (steelSetup is ISteelSetupIND instanceIND)
				{
					meshSetup.ServiceFactor_Mb = instanceIND.Bolt_GammaMb; // Output partial factor for bolt ultimate strength - GammaMb
					meshSetup.ServiceFactor_Mf = instanceIND.Bolt_GammaMf; // Output partial factor for segment shear resistance - GammaMf
					meshSetup.ServiceFactor_M0 = instanceIND.GammaM0;       // Output partial factor for segment yielding resistance - GammaM0
				}
			}
			else if (headerData.DesignCode == CodeType.EC4)
			{
				// Set without looking at SteelSetup, as for SNI.
				meshSetup.ServiceFactor = 1.0;
			}
			else
			{
			    if (steelSetup is ISteelSetupECEN instanceEUR)
			    {
			        // FilletWelds holds the reciprocal of GammaM2 and SafeFactor holds GammaM2
			        // itself; GammaM2 = 1.25 gives 0.8 and 1.25.
			        meshSetup.FilletWelds = 1 / instanceEUR.GammaM2;
			        meshSetup.SafeFactor = instanceEUR.GammaM2;
			    }
			}

            //DONT set ServiceFactor for Eurocode codes - this value is ALREADY computed in MaterialFy.
        }

		/// <summary>
		/// Returns the multiplier applied to material yield strength. Resistance-factor codes
		/// return their factor directly, while partial-factor codes return its reciprocal; for
		/// example Omega 1.67 gives about 0.599 and GammaM0 1.1 gives about 0.909. A zero factor
		/// gives infinity rather than an exception, because this is double division.
		/// </summary>
		public static double GetMaterialFyFactor(IConnectionSetup connectionSetup, ConnectionHeaderData headerData)
		{			
			ISteelSetup steelSetup = connectionSetup.SteelSetup;			

			if (headerData.DesignCode == CodeType.AUS)
			{
				if (steelSetup is ISteelSetupAUS instanceAUS)
				{
					return instanceAUS.Structural_Fi;
				}
			}
			else if (headerData.DesignCode == CodeType.CAN)
			{
				if (steelSetup is ISteelSetupCanada instanceCAN)
				{
					return instanceCAN.Structural_Fi;
				}
			}
			else if (headerData.DesignCode == CodeType.IBA)
			{
				if (steelSetup is ISteelSetupAISC instanceAISC)
				{
					// Both ASD subcodes use 1/Omega, and both LRFD subcodes use Phi; any other
					// subcode falls through to 1.0.
					if (headerData.DesignSubcode == AmericanSubcode.ASD89
						|| headerData.DesignSubcode == AmericanSubcode.ASD14)
					{
						return 1.0 / instanceAISC.MaterialFy_Omega;
					}
					else if (headerData.DesignSubcode == AmericanSubcode.LRFD93
						|| headerData.DesignSubcode == AmericanSubcode.LRFD05)
					{
						return instanceAISC.MaterialFy_Phi;
					}
				}
			}
			else if (headerData.DesignCode == CodeType.RUS)
			{
				if (steelSetup is ISteelSetupRUS instanceRUS)
				{
					return instanceRUS.Structural_Fi;					
				}
			}
			else if (headerData.DesignCode == CodeType.SNI)
			{
				return 1.0;
			}
			else if (headerData.DesignCode == CodeType.IND)
			{
				if (steelSetup is ISteelSetupIND instanceIND)
				{
					return 1.0 / instanceIND.GammaM0;
				}
			}
			else if (headerData.DesignCode == CodeType.EC4)
			{
				return 1.0;
			}
			else
			{
				if (steelSetup is ISteelSetupECEN instanceEUR)
				{
				    return 1.0 / instanceEUR.GammaM0;
				}
			}

			// Reached when the setup type does not match the code's interface, or when an American
			// subcode is not listed.
			return 1.0;
		}

	}
}
