/*
 * Builds the 2D presentation of a section's torsion check: the reinforced cross-section with its
 * symbol label, then the longitudinal torsion reinforcement and the stirrup arrangement, laid out
 * in a 3-by-2 grid of scenes and added to the caller's scene. PresentTorsionCheckResult first
 * checks whether any section component is set for torsion, and if none is, it draws only the
 * section title. Stirrups are drawn through PresentTorsionStirrup, which takes width and height
 * from the model geometry before handing off to ReinforcedCssPresenter.
 */
using System.Linq;
using System.Windows;
using GALVENO.Services.Concrete.CrossSection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicesTypes;
using GALVENO.Results.Checks;
using GALVENO.Services.Setup;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.Results.Request;
using CI.SceneDrw2D;
using static GALVENO.Services.Concrete.SectionModel.CssCompModel;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	public static class TorsionCheckPresenter
	{
		public static bool PresentTorsionCheckResult(IReinforcedSection reinfSection,
								IReinforcedSectModel reinfSectModel, IResultCheckBase resultBase, ICalculationSetup concSetup, 
								Scene2D scene, SetupPresenter setupPresent, double lcsRotation, bool addOrigCss = true)
		{
			// Torsion output is drawn only when some component's torsion attribute equals
			// CssModelwithTorsion; otherwise only the title is drawn and the method still returns
			// true.
			bool hasTorsionCss = reinfSectModel.SectComponents.Any(c => CssModelForTorsionAttr(c) == CssModelwithTorsion);
			if (!hasTorsionCss)
			{
				ReinfSectionModelPresenter.DrawSectionTitle(scene);
				return true;
			}
			bool succeeded = true;
			Scene2D crossSection = new Scene2D();
			// The section is drawn into its own scene so that its Bounds can position the symbol
			// label.
			ReinforcedCrossSect.GetPresentScene(reinfSectModel, reinfSection, crossSection, setupPresent, lcsRotation, false, true, true, true, null, null, null, null);
			double dy = 3 * ReinforcedSectionRequest.ReinfCssTextSize(reinfSectModel);
			
			var srect = crossSection.Bounds;
			double x = srect.X;
			var scene1 = new Scene2D();
			scene1.AddString(ReinfSectData.Symbol, 
				ReinforcedSectionRequest.ReinfCssTextSize(reinfSectModel), new Point(crossSection.Bounds.Left, 0), 0, 
				Scene2D.TextAlign.BottomCenter);
			double textSize = ReinforcedSectConstants.labelTextSizeWCrossSect;
			// Row 0 holds the cross-section, row 1 the longitudinal reinforcement and row 2 the
			// stirrups; column 0 holds drawings and column 1 their labels.
			var sceneTorsion = new Scene2D[3, 2];
			if (addOrigCss)
			{
				Scene2D.AddItemInScene2DArray(sceneTorsion, 0, 0, crossSection);
				Scene2D.AddItemInScene2DArray(sceneTorsion, 0, 1, scene1);
			}
			Scene2D scene2 = new Scene2D();
			Scene2D sceneStirrup = new Scene2D();
			if (PresentTorsionStirrup(reinfSection, reinfSectModel, concSetup, setupPresent, scene2,
					sceneStirrup, 0, 0, lcsRotation))
			{ 
				scene1 = new Scene2D();
				scene1.AddString(ReinfSectData.Atlong, ReinforcedSectionRequest.ReinfCssTextSize(reinfSectModel), new Point(scene2.Bounds.Left, 0), 0, 
					Scene2D.TextAlign.BottomCenter);
				Scene2D.AddItemInScene2DArray(sceneTorsion, 1, 0, scene2);
				// The longitudinal label is set only when the original section is shown; a null
				// cell stays empty.
				Scene2D.AddItemInScene2DArray(sceneTorsion, 1, 1, addOrigCss ? scene1 : null);
				Scene2D.AddItemInScene2DArray(sceneTorsion, 2, 0, sceneStirrup);
			}
			else
			{
				// When the stirrups cannot be presented, a "-" label fills row 1 and false is
				// returned, but the grid is still added to the scene.
				scene1 = new Scene2D();
				scene1.AddString("-", ReinforcedSectionRequest.ReinfCssTextSize(reinfSectModel), new Point(scene2.Bounds.Left, 0), 0, 
					Scene2D.TextAlign.BottomCenter);
				Scene2D.AddItemInScene2DArray(sceneTorsion, 1, 1, scene1);
				succeeded = false;
			}
			scene.Add2DArrayScene(sceneTorsion, 0, default(Point), textSize, null);
			return succeeded;
		}

		/// <summary>
		/// Check torsion stirrup data and presents stirrup arrangement
		/// </summary>
		public static bool PresentTorsionStirrup(IReinforcedSection reinfSection,
													IReinforcedSectModel reinfSectModel,
													ICalculationSetup concSetup,
													SetupPresenter setupPresent,
													Scene2D scene, Scene2D sceneLabel,
													double width, double height, double lcsRotation)
		{
			// With a model given, the width and height passed in are replaced by the model's
			// geometric width and height; with a null model the caller's values are used.
			if (reinfSectModel != null)
			{
				height = 0;
				width = 0;
				ReinforcedSectModelGeometry.ModelGeomPropsWidthAndHeight(reinfSectModel, ref height, ref width);
			}
			return ReinforcedCssPresenter.AddTorsionStirrupArrangement(reinfSection, reinfSectModel, concSetup, setupPresent, scene, sceneLabel, 
				width, height, lcsRotation);
		}
	}
}
