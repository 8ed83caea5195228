/*
 * Builds the 2D scenes that show a reinforced concrete section's results: its outline and
 * reference axes, strain and stress distributions per deformation plane, and the internal forces
 * of an ultimate check. Each public entry point first checks the section, model and result
 * components, and returns null (or hides the scene) when something is missing. It then fills a new
 * Scene2D through drawing helpers kept in other parts of this partial class. The combined
 * stress-strain methods call the strain and stress presenters once per plane and hand the
 * resulting scenes to BuildSectionResultScene in a fixed slot order. Every drawing step receives
 * the same local-coordinate rotation in radians.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Concrete.Results;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.SectionModel;
using CI.Geometry.Presentation;
using System.Windows.Media;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{

	/// <summary>
	/// para la visualización en 3D
	/// </summary>
	public static partial class ReinfSectionResultsPresenter3D
	{
		#region campos de la clase

		const double PrimaryExtent= 20;
		const double SecondaryExtent=20;
		const double LabelOffset=0.30;
		const double PenWidth = 4.0 / 1000;
		/// <summary>
		/// Strain values are written as fractions per mille, so -3.0/1000 equals -0.003 and
		/// -4.0/1000 equals -0.004.
		/// </summary>
		const double StrainStepNegative = -3.0 / 1000;
		const double StrainStepLower = -4.0 / 1000;
		#endregion //campos de la clase
		#region métodos de presentación
		public static void Present(IReinforcedSection reinfSection,
							double lcsRotation, Scene2D scene,
							SetupPresenter setupPresenter, IReinforcedSectModel model,
							Point loadPoint)
		{
			// A missing section or cross-section hides the scene instead of drawing into it;
			// nothing in the scene is cleared here.
			if (reinfSection == null || reinfSection.CrossSection == null)
			{
				scene.Visible = false;
				return;
			}
			// The outline is drawn first with the normal and center markers but without dotted
			// lines, and the bars are drawn with a null model. Both axis sets are anchored at the
			// load point.
			PresentSectionOutline(reinfSection, model, lcsRotation, scene, true, true, false);
			DrawReinforcedSection(reinfSection, null, scene, lcsRotation, true, true);
			DrawRotatedAxes(reinfSection.CrossSection, scene, lcsRotation, loadPoint);
			DrawCoefficientAxes(reinfSection.CrossSection, scene, lcsRotation, loadPoint);
		}

		static void PresentSectionOutline(IReinforcedSection reinfSect,
								IReinforcedSectModel model,
								double lcsRotation, Scene2D scene,
								bool normal, bool center, bool dotLines)
		{
			var white = Scene2D.White;
			var black = Scene2D.Colors.Cache(Scene2D.Black);
			var r = default(System.Windows.Media.Matrix);
			// Matrix.Rotate takes degrees, so the radian rotation is converted; for example π/2
			// becomes 90.
			r.Rotate(lcsRotation*180/System.Math.PI);
			// With a model, the cross-section model derived from it is used; without one, the
			// section's own cross-section is used. A null result ends the drawing silently.
			var cSect = model != null ? ReinfSectionModelPresenter.GetCSectionModel(model, reinfSect) : reinfSect.CrossSection;
			if (cSect == null)
				return;
			CrossSectionModelPresenter.PresentReferenceSystem(cSect, reinfSect, model, lcsRotation, scene, normal, center, dotLines);
		}

		public static Scene2D PresentStrain3D(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, IList<IResultComponentBase> componentResults, PlaneDeformation planeDefRes, SetupPresenter setupPresent,
						PlaneDeformationType planeDefType, double lcsRotation)
		{
			// Any missing input, a setup that turns off strain display for this model, or a failed
			// component-result check yields null rather than an empty scene, so callers must
			// handle null.
			if (reinfSection == null || reinfSectModel == null || !setupPresent.VisualizeStrains(reinfSectModel)
				|| !CheckComponetResults(reinfSectModel, componentResults, planeDefRes, setupPresent, planeDefType))
				return null;

			double componentArea;
			double concAreaPercent;
			double unstrPercent;
			double strPercent;
			// The helper fills the component area and three percentages used to scale the
			// drawings. If it fails, nothing is drawn and null is returned.
			if (!GetResultsForStresStrains3D(reinfSection, reinfSectModel, componentResults, planeDefRes, setupPresent,
				out componentArea, out concAreaPercent, out unstrPercent, out strPercent))
				return null;

			var scene = new Scene2D();

			//margen para dibujar las líneas de deformación del hormigón a ubicar en el eje neutro, se previo un margen
			//respecto al alto del hormigón
			if (setupPresent.VisualizeConcretePart())
			{
				// The label margin is 3% of the section's bounding-box width; a section 0.5 wide
				// gives 0.015.
				double axisMargin = 0.03;
				var boundBox = reinfSection.CrossSection.GetBoundingBox(0, -1);
				axisMargin *= boundBox.Width;

				// Only components that are not rebar layers are visited, and the enumerator is
				// disposed in finally, as a foreach loop would do.
				System.Collections.Generic.IEnumerator<ISectCompModel> enumerator = reinfSectModel.GetSectionComponentModels().Where(c => !(c is RebarLayerModel)).GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						var component = enumerator.Current;

						// Null components and components without a result plane for the chosen
						// plane type are skipped, so one missing result does not stop the others
						// from being labelled.
						if (component == null)
							continue;
						var resultPlane = CommonDataPresenter.GetResultPlane(planeDefType, planeDefRes, component, componentResults);
						if (resultPlane == null)
							continue;
						DrawStrainContourLabels(component, resultPlane, componentArea,
							planeDefType.GetPlaneColor(), axisMargin, setupPresent,
							lcsRotation,scene);
					}
				}
				finally
				{
					if (enumerator != null)
						enumerator.Dispose();
				}
			}
			if (setupPresent.ConnectConcPointStressStrain())
			{
				PresentStrainLine(reinfSectModel, planeDefRes, componentResults, planeDefType,
					concAreaPercent, planeDefType.GetPlaneName(), setupPresent, lcsRotation, scene);
			}
			if (setupPresent.ConnectRebarPointStressStrain())
			{
				// The unstrPercent filled by the results helper is replaced here by the track
				// maximum computed from strPercent, so the rebar strains are drawn on that scale.
				unstrPercent = GetTracksMaximum(reinfSectModel, componentResults, planeDefRes, planeDefType, strPercent, setupPresent);
				PresentResultStrain(reinfSectModel, componentResults, planeDefRes, planeDefType, unstrPercent,
					planeDefType.GetPlaneNameType(), setupPresent, lcsRotation, scene);
			}
			return scene;
		}

		public static Scene2D PresentStress3D(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, 
											IReinforcedSectModel reinfSectModelIni, IList<IResultComponentBase> componentResults, 
											PlaneDeformation planeDefRes, SetupPresenter setupPresent,
											PlaneDeformationType planeDefType, double lcsRotation,
											bool yieldPartDiffColor)
		{
			// This is the same gate as in the strain presenter, but it uses the stress visibility
			// switch.
			if (reinfSection == null || reinfSectModel == null || !setupPresent.VisualizeStress(reinfSectModel)
				|| !CheckComponetResults(reinfSectModel, componentResults, planeDefRes, setupPresent, planeDefType))
				return null;
			var boundBox = reinfSection.CrossSection.GetBoundingBox(0, -1);
			double margen = 0.75;
			// The margin is 75% of the larger bounding-box side; a 0.4 by 0.6 section gives 0.45.
			double marginALll = System.Math.Max(boundBox.Right - boundBox.Left, boundBox.Top - boundBox.Bottom)
				* margen;
			// The three percentages start at zero and carry meaning only when the helper returns
			// true.
			double percentStressConc = 0;
			double percentStressRebar = 0;
			double percentStressTrans = 0;
			if (!GetResultsForStresStrains3D(reinfSectModel, componentResults, planeDefRes, marginALll, true, setupPresent, double.NaN, double.NaN,
				out percentStressConc, out percentStressRebar, out percentStressTrans))
				return null;

			var scene = new Scene2D();

			//margen para dibujar las líneas de deformación del hormigón a ubicar en el eje neutro, se previo un margen
			//respecto al alto del hormigón
			if (setupPresent.VisualizeConcretePartStress()) //ver partes del hormigón
			{
				double axisMargin = 0.03;
				var boundBox2 = reinfSection.CrossSection.GetBoundingBox(0, -1);
				axisMargin *= boundBox2.Width;
				System.Collections.Generic.IEnumerator<ISectCompModel> enumerator = reinfSectModel.GetSectionComponentModels().Where(c => !(c is RebarLayerModel)).GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						var component = enumerator.Current;

						if (component == null)
							continue;
						var resultPlane = CommonDataPresenter.GetResultPlane(planeDefType, planeDefRes, component, componentResults);
						if (resultPlane == null)
							continue;

						// Stress zones receive both the current model and reinfSectModelIni. That
						// reference model is null except for the result plane in the three-plane
						// stress-strain overload.
						DrawSectionStressZones(reinfSectModel, reinfSectModelIni, component, componentResults, planeDefRes, planeDefType,
						percentStressConc, planeDefType.GetPlaneColor(), axisMargin, setupPresent,
						lcsRotation, scene, yieldPartDiffColor);
					}
				}
				finally
				{
					if (enumerator != null)
						enumerator.Dispose();
				}
			}

			if (setupPresent.ConnectConcPointStress())
			{
				PresentStressLine(reinfSectModel, planeDefRes, componentResults, planeDefType,
					percentStressRebar, planeDefType.GetPlaneName(), setupPresent, scene, lcsRotation,
					yieldPartDiffColor);
			}
			if (setupPresent.ConnectRebarPointStress())
			{
				PresentResultStress(reinfSectModel, componentResults, planeDefRes, planeDefType, percentStressTrans, planeDefType.GetPlaneNameType(), setupPresent, scene, lcsRotation,
					yieldPartDiffColor);
			}

			return scene;
		}

		public static Scene2D PresentStressStrain3D(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel,
												IList<IResultComponentBase> componentResults, PlaneDeformation planeDefRes,
												SetupPresenter setupPresent,
												double lcsRotation, bool presentStrain, bool yieldPartDiffColor)
		{
			// The strain scene is built only when presentStrain is set, while the stress scene
			// always is. Either may still be null when its presenter rejects the input.
			var scene = presentStrain
					? PresentStrain3D(reinfSection, reinfSectModel, componentResults,
										planeDefRes, setupPresent,
										PlaneDeformationType.NonPrestressedPlane, lcsRotation)
					: null;
			var scene2 = PresentStress3D(reinfSection, reinfSectModel, null, componentResults,
										planeDefRes, setupPresent,
										PlaneDeformationType.NonPrestressedPlane, lcsRotation,
										yieldPartDiffColor);

			// The nonprestressed strain and stress scenes go into the second and fifth slots, the
			// other slots stay null, and the last flag is false, unlike the three-plane overload.
			return BuildSectionResultScene(reinfSection, reinfSectModel, lcsRotation, null, scene, null, null, scene2, null, false);
		}
		public static Scene2D PresentStressStrain3D(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel,
												IReinforcedSectModel iniReinfSectModel, IList<IResultComponentBase> componentResults,
												PlaneDeformation planeDefRes,
												SetupPresenter setupPresent,
												double lcsRotation, bool presentStrain,
												bool yieldPartDiffColor)
		{
			// The initial plane is evaluated with the initial model, and the result and total
			// planes use the current model. All three strain scenes are skipped when presentStrain
			// is false.
			var scene = presentStrain
					? PresentStrain3D(reinfSection, iniReinfSectModel, componentResults,
										planeDefRes, setupPresent,
										PlaneDeformationType.InitialsPlane, lcsRotation)
					: null;
			var scene2 = presentStrain
					? PresentStrain3D(reinfSection, reinfSectModel, componentResults,
										planeDefRes, setupPresent,
										PlaneDeformationType.ResultPlane, lcsRotation)
					: null;
			var scene3 = presentStrain
					? PresentStrain3D(reinfSection, reinfSectModel, componentResults,
										planeDefRes, setupPresent,
										PlaneDeformationType.TotalPlane, lcsRotation)
					: null;
			var scene4 = PresentStress3D(reinfSection, iniReinfSectModel, null, componentResults,
										planeDefRes, setupPresent,
										PlaneDeformationType.InitialsPlane, lcsRotation,
										yieldPartDiffColor);
			// Only the result-plane stress scene gets the initial model as a reference, which is
			// passed on to the stress-zone drawing.
			var scene5 = PresentStress3D(reinfSection, reinfSectModel, iniReinfSectModel, componentResults,
										planeDefRes, setupPresent,
										PlaneDeformationType.ResultPlane, lcsRotation,
										yieldPartDiffColor);
			var scene6 = PresentStress3D(reinfSection, reinfSectModel, null, componentResults,
										planeDefRes, setupPresent,
										PlaneDeformationType.TotalPlane, lcsRotation,
										yieldPartDiffColor);

			// The scenes are passed as three strain scenes and then three stress scenes, each in
			// initial, result, total order, with the initial model as the section model.
			return BuildSectionResultScene(reinfSection, iniReinfSectModel, lcsRotation, scene, scene2, scene3, scene4, scene5, scene6, true);
		}

		#region comprobación de la escena
		public static Scene2D PresentForces3D(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel,
			IResULSCheckResponseOneCombi result, 
			SetupPresenter setupPresent,
			double lcsRotation)
		{
			var scene = new Scene2D();
			// Unlike Present, the outline here includes dotted lines, and the bars are drawn with
			// the model.
			PresentSectionOutline(reinfSection, reinfSectModel, lcsRotation, scene, true, true, true);
			DrawReinforcedSection(reinfSection, reinfSectModel, scene, lcsRotation, true, false);

			// Reinforcement bars are added only when the neutral-axis helper reports success.
			if (CommonDataPresenter.PresentNeutralAxis(ReinfSectionModelPresenter.GetCSectionModel(reinfSectModel, reinfSection),
				result.PlaneDeformation, result.InternalResults1, result.InternalResults2, scene, setupPresent, lcsRotation, true))
			{
				DrawReinforcementBars(reinfSection, scene, lcsRotation, reinfSectModel);
			}
			PresentBendingMoments(reinfSectModel, scene, lcsRotation);

			PresentShearForces(reinfSectModel, scene, lcsRotation);

			var box = reinfSection.CrossSection.GetBoundingBox(0, -1);
			// The scale comes from the scene extent after the outline, axis, moments and shears
			// are drawn, so the force markers are sized against everything already in the scene.
			var boxAll = scene.Extension;
			double maxSize = System.Math.Max(boxAll.Width, boxAll.Height);
			double result1ForceLength = GetForceLen(result, setupPresent);
			var vector=new System.Collections.Generic.List<System.Windows.Point>();

			// A force length of zero (within 1e-9) draws no force markers. Otherwise the negative
			// factor relates the reference force length to the largest scene side: maxSize 2 and
			// length 500 give -0.004.
			if (!result1ForceLength.IsZero(1e-9))
			{
				//coeficiente de escala para unidad de visualización
				double factor = -maxSize / result1ForceLength;
				if (setupPresent.VisualizationNxMxMyConc())
				{
					PresentForceMarker(result.Nx, factor, Scene2D.Colors.Blue, "Nx", scene, lcsRotation);
					// Each enabled component also appends its values to vector, which collects
					// them across all enabled components.
					PresentForceValues(result.Nx, vector);
				}

				if (setupPresent.VisualizatioVxVyConc())
				{
					PresentForceMarker(result.Vx, factor, Scene2D.Colors.Pink, "Vx", scene, lcsRotation);
					PresentForceValues(result.Vx, vector);
				}

				if (setupPresent.VisualizatioVxyz())
				{
					PresentForceMarker(result.Vy, factor, Scene2D.Colors.Pink, "Vy", scene, lcsRotation);
					PresentForceValues(result.Vy, vector);
				}

				if (setupPresent.VisualizatioVz())
				{
					PresentForceMarker(result.Vz, factor, Scene2D.Colors.Magenta, "Vz", scene, lcsRotation);
					PresentForceValues(result.Vz, vector);
				}
				// The combined Nxyz marker is drawn only when the force direction is longer than
				// 0.1 and both |X| and |Y| equal 100 within 1e-10. It uses -factor, the opposite
				// sign to the other markers, and a label made only of spaces.
				if (!result.ForceDirection.Length.IsZero(0.1))
				{
					if (System.Math.Abs(result.ForceDirection.X).EEquals(100, 1e-10))
					{
						if (System.Math.Abs(result.ForceDirection.Y).EEquals(100, 1e-10))
						{
							var color = Scene2D.ColorFromArgb();
							PresentForceMarker(result.Nxyz, -factor, color, "      ", scene, lcsRotation);
						}
					}
				}
			}
			return scene;
		}
		#endregion // comprobación de la escena

		#endregion //métodos de presentación
	}
}
