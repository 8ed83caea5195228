/*
 * Extends the shared presentation dispatcher with GFRP moment-curvature output.
 * PresentResultInScene first defers to the base DispatchPresentation and stops if that handled the
 * request. Only then does it look at the three M-N-kappa presenter kinds, map each to an
 * MNKappaType and draw a GFRP M-N-kappa diagram. A true return means the request counts as
 * handled; false means neither the base nor this class took it.
 */
using GALVENO.UI.Services.Presenters;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Concrete.ServicePoint.Results.GFRP;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Steel.ServicePoint.Results.EC3;
using GALVENO.Services.Steel.CrossSection;
using GALVENO.UI.Services.Protocol.Concrete;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	public class PresentationDispatcherGFRP : PresentationDispatcher
	{
		public PresentationDispatcherGFRP()
		{
		}

		public override bool PresentResultInScene(ReinfSectScene2DPresenters requiredPresenter, GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel reinfSectModel, GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel iniReinfSectModel, double lcsRotation, GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase result, CI.SceneDrw2D.Scene2D scene, GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter setupPresent, 
			GALVENO.Services.MemberData.Concrete.IConcreteMemberData memberData, GALVENO.Services.Concrete.IProjectDataConcrete projectDataConcrete,
			GALVENO.Services.Setup.ICalculationSetup concreteSetup, bool isStagedSection, bool rcsStandalone, int designMemberSpanIndex, GALVENO.Concrete.SingleCheckProject.Protocol.TypePresentResult typePresentResult)
		{
			if (this.DispatchPresentation(requiredPresenter, reinfSection, reinfSectModel, iniReinfSectModel, lcsRotation, result, scene, setupPresent,
				memberData, projectDataConcrete, concreteSetup, isStagedSection, rcsStandalone, designMemberSpanIndex, typePresentResult))
				return true;

			switch (requiredPresenter)
			{
				case ReinfSectScene2DPresenters.DeformationFactor3ESDSingle:
				case ReinfSectScene2DPresenters.MNKappaEd:
				case ReinfSectScene2DPresenters.MNKappaDesign:
					{
						// Drawing happens only for an MNKappaDiagramOneCombiGFRP result; for any
						// other result these three kinds still return true without drawing
						// anything.
						if (result is MNKappaDiagramOneCombiGFRP)
						{
							// Test is the default, so DeformationFactor3ESDSingle keeps it, while
							// MNKappaEd maps to ES and MNKappaDesign maps to Design.
							GALVENO.UI.Services.Concrete.ReinforcedSection.MNKappaType mnKappaType = GALVENO.UI.Services.Concrete.ReinforcedSection.MNKappaType.Test;
							if (requiredPresenter == ReinfSectScene2DPresenters.MNKappaEd)
								mnKappaType = GALVENO.UI.Services.Concrete.ReinforcedSection.MNKappaType.ES;
							else if (requiredPresenter == ReinfSectScene2DPresenters.MNKappaDesign)
								mnKappaType = GALVENO.UI.Services.Concrete.ReinforcedSection.MNKappaType.Design;

							this.PresentMNKappa(mnKappaType, result as GALVENO.Services.Concrete.ServicePoint.Results.GFRP.MNKappaDiagramOneCombiGFRP, scene);
						}

						return true;
					}
				default:
					break;
			}

			// Every presenter kind that neither the base dispatcher nor the switch above handles
			// reaches this false return.
			return false;
		}
	}
}
