// Stand-in for the section results' drawing (the renderer that draws a reinforced section's results
// into a 2D scene). The renderer is not rebuilt: each drawing adds nothing to the scene, those that
// tell whether they drew answer false, and the capacity diagram's scene is not made (null).
using CI.SceneDrw2D;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	/// <summary>The 2D drawings of a reinforced section and its results.</summary>
	public static class Presenter2D
	{
		public static void isiConc2dNmForceConc(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IReinforcedSectModel iniReinfSectModel, IResOneCombiBase result, Scene2D scene, SetupPresenter setupPresent, double lcsRotation, TypeOfPresentaionGraphs type)
		{
		}

		public static bool isiConc2dCrackingALS(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IResOneCombiBase result, double lcsRotation, Scene2D scene, SetupPresenter setupPresent, string title)
		{
			return false;
		}

		public static bool isiConc2dCrackingSLS(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IResOneCombiBase result, double lcsRotation, Scene2D scene, SetupPresenter setupPresent, string title)
		{
			return false;
		}

		public static void isiConc2dSigmaCheck(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IReinforcedSectModel iniReinfSectModel, IResOneCombiBase result, Scene2D scene, SetupPresenter setupPresent, double lcsRotation, TypeOfPresentaionGraphs type, object limits)
		{
		}

		public static void isiConc2dStressStrainPlot(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IReinforcedSectModel iniReinfSectModel, IResOneCombiBase result, Scene2D scene, SetupPresenter setupPresent, double lcsRotation, TypeOfPresentaionGraphs type)
		{
		}

		public static void isiConc2dConcreteStressStrainDiagram(IReinforcedSectModel reinfSectModel, IReinforcedSection reinfSection, Scene2D scene, SetupPresenter setupPresent, double lcsRotation, bool concrete, bool reinforcement, bool prestress, bool legend, object concreteResult, object reinforcementResult, object prestressResult, object title)
		{
		}

		public static void isiConc2dIntegDiagram(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IResOneCombiBase result, IntDiagramSetting setting, Scene2D scene, SetupPresenter setupPresent, double lcsRotation, bool diagram3D, bool diagramMyMz, bool diagramNMy, bool diagramNMz, bool diagramN, bool rcsStandalone)
		{
		}

		public static void isiConc2dNmcEmbReinfMat(IReinforcedSectModel reinfSectModel, IReinforcedSection reinfSection, IConcreteMemberData memberData, IProjectDataConcrete projectDataConcrete, Scene2D scene, SetupPresenter setupPresent, double lcsRotation, bool isStagedSection, bool rcsStandalone, int designMemberSpanIndex)
		{
		}

		public static void isiConc2dRcsEmbReinfMat(IReinforcedSection reinfSection, object selection, Scene2D scene, SetupPresenter setupPresent, string title, object legend, ReinfSectDrawingSetup drawingSettings, string subtitle, bool member)
		{
		}

		public static bool isiConc2dCrackingALSEmbedded(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IResOneCombiBase result, ICalculationSetup concreteSetup, Scene2D scene, SetupPresenter setupPresent, double lcsRotation, bool rcsStandalone)
		{
			return false;
		}

		public static void isiConc2dSlsCrackingEmbedded(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IResOneCombiBase result, Scene2D scene, SetupPresenter setupPresent, double lcsRotation)
		{
		}

		public static void isiConc2dMNKappa(MNKappaType mnKappaType, GALVENO.Services.Concrete.ServicePoint.Results.GFRP.MNKappaDiagramOneCombiGFRP result, Scene2D scene)
		{
		}

		public static Scene2D CreateCapacityDiagramScene(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, object diagram, SetupPresenter setupPresent, double lcsRotation, bool rcsStandalone, bool legend)
		{
			return null;
		}
	}
}
