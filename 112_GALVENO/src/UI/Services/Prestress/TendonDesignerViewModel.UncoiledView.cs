/*
 * Builds the 2D scene drawings of the uncoiled tendon view and the helpers used to mark loads on
 * them. UncoiledView first checks the current design member and, if it is missing, has no members
 * or is invalid, draws only a centred message. Otherwise it draws the XZ and/or XY plane through
 * UncoiledViewPlane, optionally adds detailed tendon-shape rows built with that plane's matrix and
 * scale, and joins everything into a two-column grid. UncoiledViewReport draws both planes stacked
 * for a report, using the latest construction stage of a staged model. The remaining helpers
 * project load components onto the chosen plane, track nonzero ranges and sign-separated extremes,
 * and draw a moment arc with text.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.DataModel.FragmentTracking;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using GALVENO.Prestress.TendonDesignerProject;
using CI.SceneDrw2D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using CI.StructuralElements.Stress;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.ViewModels;
using CIS.Composite.Khh.StructModel.Loads;
using SyneLin.OpenModel.Loading;
using SyneLin.StructModel.Libraries.ConstructionStage;
using PrideZa.UI.ControlLibraryWpf.Controls.DialogHelper;
using Prism.Commands;
using Prism.Interactivity.InteractionRequest;
using StructuralModelTools;
using StructuralModelTools.TendonTools;
using StructuralModelTools.GeoTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using Stationing = GALVENO.UI.Services.Prestress.TendonDesignerDrawerStationing;

namespace GALVENO.UI.Services.Prestress
{
	public partial class TendonDesignerViewModel : CI.Common.NotifyPropertyChangedImpl, IServiceViewModel
	{
		#region UncoiledViewExtremeLocalExtreme
		/// <summary>
		/// Check 
		/// </summary>
		/// <param name="f">value to test</param>
		/// <param name="pt">point</param>
		/// <param name="v">bending moment value (text)</param>
		/// <param name="localExtremes">list of local extrements</param>
		/// <param name="currentExtreme">current extrem</param>
		/// <param name="sign">last sign</param>
		/// <param name="mult">multiplier to arrow size</param>
		private static void CheckExtreme(double f, System.Windows.Point pt, double v, List<Extreme<double, System.Windows.Point, double, double>> localExtremes,
			ref Lazy<Extreme<double, System.Windows.Point, double, double>> currentExtreme, ref int sign, double mult)
		{
			// -100 means no sample has been seen yet. On the first call the sign is seeded, and a
			// nonzero value opens the current extreme at once.
			if (sign == -100)
			{  // initial sign
				sign = Math.Sign(f);
				if (sign != 0)
				{  // set the current extreme
					currentExtreme.Value.Set(f, pt, v, mult);
				}
			}

			int realSign = Math.Sign(f);

			// A sign change or a zero closes the current run. For example, the sequence 2, 5, 3,
			// -1, -4 stores 5 when -1 arrives and then opens a new run at -1, which grows to -4.
			// The last run stays in currentExtreme after the final call, so the caller has to
			// store it itself.
			if (realSign != sign || realSign == 0)
			{   // zero check:    + 0 -	
				if (currentExtreme.IsValueCreated)
				{  // store the current extreme
					localExtremes.Add(currentExtreme.Value);
					// A fresh Lazy is needed because the stored extreme object now lives in the
					// list, and setting it again would overwrite the stored entry.
					currentExtreme = new Lazy<Extreme<double, System.Windows.Point, double, double>>();
				}
				// A zero starts no new run, so consecutive zeros add nothing to the list.
				if (realSign != 0)
				{  // set the new current extreme
					currentExtreme.Value.Set(f, pt, v, mult);
				}
			}
			else if (!currentExtreme.IsValueCreated || Math.Abs(currentExtreme.Value.Extr) < Math.Abs(f))
			{
				currentExtreme.Value.Set(f, pt, v, mult);
			}
			// The remembered sign becomes 0 after a zero, so the next nonzero value always takes
			// the sign-change branch.
			sign = realSign;
		}
		#endregion

		private static void DrawBendingMoment(CI.SceneDrw2D.Scene2D scene, LoadPresentationSettings settings, string txt, double m, System.Windows.Point pt, double v, bool drawText, bool drawArc)
		{
			#region Radial direction
			System.Windows.Point point1;
			// Every point is pt moved by distance v along a normalized direction. With v = 2,
			// centre is pt + (0, 2), and for m > 0 point1 is pt + (-1.414, -1.414) and point2 is
			// pt + (1.638, 1.147).
			System.Windows.Point centre = GetPointOnCircle(ref pt, new Vector(0, 1), v);

			System.Windows.Point point2;
			// The text is upright (0) in the Extreme and LocalExtreme modes and turned 90
			// otherwise.
			int rotAngle = settings.TextDepict == TextDepiction.Extreme || settings.TextDepict == TextDepiction.LocalExtreme ? 0 : 90;
			Scene2D.TextAlign align;

			// The sign of m mirrors the layout about the vertical through pt. A zero m takes the
			// negative layout.
			if (m > 0)
			{
				point1 = GetPointOnCircle(ref pt, new Vector(-1, -1), v);
				point2 = GetPointOnCircle(ref pt, new Vector(10, 7), v);
				align = settings.TextDepict == TextDepiction.Extreme ? Scene2D.TextAlign.MiddleRight : Scene2D.TextAlign.BottomCenter;
			}
			else
			{
				point1 = GetPointOnCircle(ref pt, new Vector(1, -1), v);
				point2 = GetPointOnCircle(ref pt, new Vector(-10, 7), v);
				align = settings.TextDepict == TextDepiction.Extreme ? Scene2D.TextAlign.MiddleLeft : Scene2D.TextAlign.TopCenter;
			}
			#endregion

			// With v = 0 all three arc points coincide with pt, so the arc is skipped. The arrow
			// head size is |v| divided by the ArrowSize setting.
			if (drawArc && !GALVENO.Extension.IsZero(v))
				scene.AddArcMarked(point1, centre, point2, null, Scene2D.CommonShape.Arrow, Math.Abs(v / settings.ArrowSize), settings.Pen, null);

			// The text is anchored at point2, the free end of the arc.
			if (drawText && !string.IsNullOrEmpty(txt))
				scene.AddText(txt, settings.TextHeight, point2, rotAngle, align);
		}

		/// <summary>
		/// get point in distance <paramref name="radius"/> away <paramref name="centre"/> 
		/// in direction <paramref name="direction"/>
		/// </summary>
		/// <param name="centre">point on a circle's edge</param>
		/// <param name="direction">vector of direction (from where the point should be drawn)</param>
		/// <param name="radius">distance of point from the centre of the circle </param>
		private static System.Windows.Point GetPointOnCircle(ref System.Windows.Point centre, Vector direction, double radius)
		{
			// direction is a value-type parameter, so normalizing it leaves the caller's vector
			// unchanged. Both ref centre and the result rely on a nonzero direction, which every
			// call in this class passes.
			direction.Normalize();
			Vector radialVector = direction * radius;
			return System.Windows.Point.Add(centre, radialVector);
		}

		/// <summary>
		/// Convert to absolute values + check max+min
		/// </summary>
		private void CheckAbsMinMaxVector(ref Vector f, ref double min, ref double max)
		{
			// X
			double value = Math.Abs(f.X);
			// Zero components are ignored so that they never become the minimum. The caller must
			// seed min high and max low for the first nonzero value to set both. For example, f =
			// (-3, 0) with min 5 and max 1 gives min 3 and max 3.
			if (value != 0)
			{
				if (value > max)
				{
					max = value;
				}
				if (value < min)
				{
					min = value;
				}
			}

			value = Math.Abs(f.Y);
			if (value != 0)
			{
				if (value > max)
				{
					max = value;
				}
				if (value < min)
				{
					min = value;
				}
			}
		}

		private static void CheckAbsMinMaxScalar(double v, ref double min, ref double max)
		{
			// This is the scalar form of the same rule. For example, v = -2 with min 5 and max 1
			// sets both to 2, while v = 0 changes nothing.
			if (v != 0)
			{
				v = Math.Abs(v);
				if (v > max)
				{
					max = v;
				}
				if (v < min)
				{
					min = v;
				}
			}
		}

		/// <summary>
		/// get forces of ILoadInPoint as a vector of selected plane
		/// </summary>
		private static Vector GetForceInPlane(ILoadInPoint l, Projection2D plane)
		{
			// Returns the two force components lying in the plane, in the plane's axis order. Any
			// other enum value throws.
			switch (plane)
			{
				case Projection2D.XY: return new Vector(l.Fx, l.Fy);
				case Projection2D.XZ: return new Vector(l.Fx, l.Fz);
				case Projection2D.YZ: return new Vector(l.Fy, l.Fz);
				default: throw new ArgumentOutOfRangeException(nameof(plane));
			}
		}

		/// <summary>
		/// get forces of ILoadOnLine as an vector array of selected plane
		/// </summary>
		private static Vector[] GetForceInPlane(ILoadOnLine l, Projection2D plane)
		{
			// Element 0 comes from Bimp and element 1 from Eimp, each reduced to the plane's two
			// axes.
			switch (plane)
			{
				case Projection2D.XY: return new Vector[] { new Vector(l.Bimp.X, l.Bimp.Y), new Vector(l.Eimp.X, l.Eimp.Y) };
				case Projection2D.XZ: return new Vector[] { new Vector(l.Bimp.X, l.Bimp.Z), new Vector(l.Eimp.X, l.Eimp.Z) };
				case Projection2D.YZ: return new Vector[] { new Vector(l.Bimp.Y, l.Bimp.Z), new Vector(l.Eimp.Y, l.Eimp.Z) };
				default: throw new ArgumentOutOfRangeException(nameof(plane));
			}
		}

		/// <summary>
		/// get bending moment of ILoadInPoint in selected plane
		/// </summary>
		private static double GetBendingMomentInPlane(ILoadInPoint l, Projection2D plane)
		{
			// Takes the moment about the axis normal to the plane, for example Mz for XY.
			switch (plane)
			{
				case Projection2D.XY: return l.Mz;
				case Projection2D.XZ: return l.My;
				case Projection2D.YZ: return l.Mx;
				default: throw new ArgumentOutOfRangeException(nameof(plane));
			}
		}

		/// <summary>
		/// get bending moment of ILoadInPoint of ILoadOnLine as a double[2] array of bending moments
		/// </summary>
		private double[] GetBendingMomentInPlane(ILoadOnLine l, Projection2D plane)
		{
			// For the line load, the component along the plane's normal axis is read from Bimp and
			// Eimp, with Bimp first.
			switch (plane)
			{
				case Projection2D.XY: return new double[] { l.Bimp.Z, l.Eimp.Z };
				case Projection2D.XZ: return new double[] { l.Bimp.Y, l.Eimp.Y };
				case Projection2D.YZ: return new double[] { l.Bimp.X, l.Eimp.X };
				default: throw new ArgumentOutOfRangeException(nameof(plane));
			}
		}

		private void AddNoBeamMessage(CI.SceneDrw2D.Scene2D scene)
		{
			// infinity scale for no-beam text
			scene.AddLine(new System.Windows.Point(-0.001, 0.000), new System.Windows.Point(0.001, 0.000), new CI.SceneDrw2D.Scene2D.Pen(System.Windows.Media.Colors.Transparent), null);

			// The text height is negative and the text sits at (-100, 0), matching the other
			// message helpers in this class.
			var messageHead = new Scene2D();
			messageHead.AddText($"{Properties.Resources.NeBesingBeamFound}", -0.005, new System.Windows.Point(-100, 0), 0, Scene2D.TextAlign.Center);
			var messageTip = new Scene2D();
			messageTip.AddText($"{Properties.Resources.NeBesingBeamFoundTip}", -0.005, new System.Windows.Point(-100, 0), 0, Scene2D.TextAlign.Center);

			// The list order sets the stacking order of the top-to-down block, so the tip is added
			// before the head.
			var messages = new List<Scene2D>();
			messages.Add(messageTip);
			messages.Add(messageHead);

			scene.AddBlockInsertStack(messages, 0, new System.Windows.Point(0, 0), -0.002, Scene2D.BlockInsertStack.Orientation.TopToDown);
		}

		private void AddNoMemberMessage(CI.SceneDrw2D.Scene2D scene)
		{
			// infinity scale for no-beam text
			scene.AddLine(new System.Windows.Point(-0.001, 0.000), new System.Windows.Point(0.001, 0.000), new Scene2D.Pen(System.Windows.Media.Colors.Transparent), null);

			var messageHead = new Scene2D();
			messageHead.AddText($"{Properties.Resources.NoMembersFound}", -0.005, new System.Windows.Point(-100, 0), 0, Scene2D.TextAlign.Center);
			var messageTip = new Scene2D();
			messageTip.AddText($"{Properties.Resources.NoMembersFoundTip}", -0.005, new System.Windows.Point(-100, 0), 0, Scene2D.TextAlign.Center);

			// The tip and the head are stacked in the same order as in the no-beam message.
			var messages = new List<Scene2D>();
			messages.Add(messageTip);
			messages.Add(messageHead);

			scene.AddBlockInsertStack(messages, 0, new System.Windows.Point(0, 0), -0.002, Scene2D.BlockInsertStack.Orientation.TopToDown);
		}

		private void AddNoValidDesignMemberMessage(CI.SceneDrw2D.Scene2D scene)
		{
			// infinity scale for no-beam text
			scene.AddLine(new System.Windows.Point(-0.001, 0.000), new System.Windows.Point(0.001, 0.000), new CI.SceneDrw2D.Scene2D.Pen(System.Windows.Media.Colors.Transparent), null);

			var messageHead = new Scene2D();
			messageHead.AddText($"{Properties.Resources.NoValidDesignBeam}", -0.005, new System.Windows.Point(-100, 0), 0, Scene2D.TextAlign.Center);
			var messageHead2 = new Scene2D();
			messageHead2.AddText($"{Properties.Resources.NoValidDesignBeam2}", -0.005, new System.Windows.Point(-100, 0), 0, Scene2D.TextAlign.Center);
			var messageTip = new Scene2D();
			messageTip.AddText($"{Properties.Resources.NoValidDesignBeamTip}", -0.005, new System.Windows.Point(-100, 0), 0, Scene2D.TextAlign.Center);

			// The three lines are stacked as tip, second head line and head, in that order.
			var messages = new List<Scene2D>();
			messages.Add(messageTip);
			messages.Add(messageHead2);
			messages.Add(messageHead);

			scene.AddBlockInsertStack(messages, 0, new System.Windows.Point(0, 0), -0.002, Scene2D.BlockInsertStack.Orientation.TopToDown);
		}

		private void AddNoTendonMessage(CI.SceneDrw2D.Scene2D scene)
		{
			// infinity scale for no-beam text
			scene.AddLine(new System.Windows.Point(-0.001, 0.000), new System.Windows.Point(0.001, 0.000), new CI.SceneDrw2D.Scene2D.Pen(System.Windows.Media.Colors.Transparent), null);
			// The single line is added straight to the scene, with no block stack.
			scene.AddText($"{Properties.Resources.NoTendonFound}", -0.005, new System.Windows.Point(-100, 0), 0, Scene2D.TextAlign.Center);
		}

		private void AddTendonLossesErrMessage(CI.SceneDrw2D.Scene2D scene, string message)
		{
			// Same transparent extent line and text placement as the other messages, but the text
			// comes from the caller.
			scene.AddLine(new System.Windows.Point(-0.001, 0.000), new System.Windows.Point(0.001, 0.000), new Scene2D.Pen(System.Windows.Media.Colors.Transparent), null);
			scene.AddText($"{message}", -0.005, new System.Windows.Point(-100, 0), 0, Scene2D.TextAlign.Center);
		}

		/// <summary>
		/// Generate XZ and XY graphs to scene object.
		/// </summary>
		/// <param name="stage">if null, last stage is used for project.</param>
		/// <param name="drawWithStageContext">false, full scheme; true, scheme for selected stage</param>
		private void UncoiledView(CI.SceneDrw2D.Scene2D scene, bool highlightTendon, bool highlightSpan,
			bool highlightActualPos, bool detailedTendonShape, bool memberDimLines, bool memberNumber, bool drawPretenCssPosition, IConstructionStage stage, bool drawWithStageContext)
		{
			// The checks run in this order so that IsValidDesignMember is reached only for a
			// member with at least one member. Each failure leaves just the message in the scene.
			if (ActualDesignMember == null)
			{  // there is no beam element => inform user and return
				AddNoBeamMessage(scene);
				return;
			}

			if (ActualDesignMember.Members == null || !ActualDesignMember.Members.Any())
			{  // there is no presented member => inform user and return
				AddNoMemberMessage(scene);
				return;
			}

			if (!PrestressedDesignMemberTools.IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
			{  // there is invalid beam => inform the user
				AddNoValidDesignMemberMessage(scene);
				return;
			}

			Matrix baseMatrix = default;
			Scene2D sceneXZ = null;
			Scene2D sceneXY = null;

			// The detailed-shape setting is used only when the caller asks for a detailed shape.
			// Otherwise it is forced to Hide, and no detailed rows are built.
			var unrolledTendonSchemeType = detailedTendonShape ? PresentationSettings.UncoiledView.TendonShape : DrawDetailingTendonShape.Hide;
			bool dimensionLines = PresentationSettings.UncoiledView.DimensionLines;
			var drawSettings = new UncoiledViewSetting(highlightTendon, highlightSpan, dimensionLines, memberDimLines, memberNumber);
			if (unrolledTendonSchemeType != DrawDetailingTendonShape.Hide)
			{
				dimensionLines = false;		// no dimensions for unrolled view
			}
			memberDimLines = memberDimLines ? PresentationSettings.UncoiledView.DimensionLines : memberDimLines;
			IList<TendonDetailedScenes> sceneDetailedScenesXY = null;
			IList<TendonDetailedScenes> sceneDetailedScenesXZ = null;
			DesignMemberLoadCasePartContextVM actualMemberContext = null;

			// The stage context applies only when requested and the actual design member is in
			// load-case context. An empty context view model stands in when none is selected, and
			// the member number then follows the presentation setting instead of the argument.
			if (drawWithStageContext && DesignMembers != null && DesignMembers.ActualDesignMember != null && DesignMembers.ActualDesignMember.IsLoadCaseContext)
			{
				if (DesignMembers.ActualDesignMember.ActualLoadCasePartContext != null)
				{
					actualMemberContext = DesignMembers.ActualDesignMember.ActualLoadCasePartContext;
				}
				if (actualMemberContext == null)
				{
					actualMemberContext = new DesignMemberLoadCasePartContextVM();
				}
				drawSettings.MemberNumber = PresentationSettings.UncoiledView.MemberNumber;
			}

			if (PresentationSettings.UncoiledView.ViewXZ)
			{
				sceneXZ = new Scene2D();
				int scale = 1;
				// The actual cross-section is passed only when the actual position is to be
				// highlighted.
				var css = highlightActualPos ? DesignMembers.ActualDesignMember.ActualCss : null;
				UncoiledViewPlane(ActualDesignMember, actualMemberContext, css, ActualTendon, Project, sceneXZ, Projection2D.XZ, 0,
					PresentationSettings.UncoiledView.ScaleFactorXZ, drawSettings, PresentationSettings, Tendons, stage, out baseMatrix, out scale, drawPretenCssPosition);

				if (unrolledTendonSchemeType != DrawDetailingTendonShape.Hide)
				{
					// The detailed rows take the baseMatrix and scale returned for this same
					// plane, so they line up with its drawing. The XY branch overwrites
					// baseMatrix, but each plane uses its own values straight away.
					sceneDetailedScenesXZ = DrawDetailingTendonsShape(ActualDesignMember, ActualTendon, css, Projection2D.XZ, baseMatrix, scale, PresentationSettings);
				}
			}

			if (PresentationSettings.UncoiledView.ViewXY)
			{
				sceneXY = new Scene2D();
				int scale = 1;
				var css = highlightActualPos ? DesignMembers.ActualDesignMember.ActualCss : null;
				UncoiledViewPlane(ActualDesignMember, actualMemberContext, css, ActualTendon, Project, sceneXY, Projection2D.XY, 0,
					PresentationSettings.UncoiledView.ScaleFactorXY, drawSettings, PresentationSettings, Tendons, stage, out baseMatrix, out scale, drawPretenCssPosition);

				if (unrolledTendonSchemeType != DrawDetailingTendonShape.Hide)
				{
					sceneDetailedScenesXY = DrawDetailingTendonsShape(ActualDesignMember, ActualTendon, css, Projection2D.XY, baseMatrix, scale, PresentationSettings);
				}
			}

			#region Join each view plane scene to one scene of type Scene2D[2,m]

			int numScenes = 0;
			int? numSceneXZ = null;
			int? numSceneXY = null;

			// Each shown plane takes one grid row plus the rows reported by its detailed scenes.
			// For example, XZ with one detailed scene of 7 lines plus XY without details gives 8 +
			// 1 = 9 rows. Each count must cover the rows AddDetailedScenesToAll writes, or the
			// grid index runs out of range.
			if (PresentationSettings.UncoiledView.ViewXY && sceneXY != null)
			{
				numSceneXY = 1;
				if (sceneDetailedScenesXY != null)                   // add number of scene of detailed generation
				{
					foreach (var s in sceneDetailedScenesXY)
						numSceneXY += s.GetNumSceneLines();
				}
				numScenes += (int)numSceneXY;
			}
			if (PresentationSettings.UncoiledView.ViewXZ && sceneXZ != null)
			{
				numSceneXZ = 1;
				if (sceneDetailedScenesXZ != null)                   // add number of scene of detailed generation
				{
					foreach (var s in sceneDetailedScenesXZ)
						numSceneXZ += s.GetNumSceneLines();
				}
				numScenes += (int)numSceneXZ;
			}

			// With neither plane enabled, the scene is left empty and no message is drawn.
			if (numScenes < 1) return;

			// Column 0 holds labels and column 1 holds drawings. Rows are filled as XZ details,
			// the XZ plane, XY details and then the XY plane, so the detail rows come right before
			// the plane they belong to.
			Scene2D[,] scenes = new Scene2D[2, numScenes];
			int inxLine = 0;
			if (PresentationSettings.UncoiledView.ViewXZ && sceneXZ != null)
			{
				if (sceneDetailedScenesXZ != null)
				{
					foreach (TendonDetailedScenes detailedScene in sceneDetailedScenesXZ)
						AddDetailedScenesToAll(detailedScene, scenes, ref inxLine);
				}
				scenes[1, inxLine++] = sceneXZ;
			}

			if (PresentationSettings.UncoiledView.ViewXY && sceneXY != null)
			{
				if (sceneDetailedScenesXY != null)
				{
					foreach (TendonDetailedScenes detailedScene in sceneDetailedScenesXY)
						AddDetailedScenesToAll(detailedScene, scenes, ref inxLine);
				}
				scenes[1, inxLine++] = sceneXY;
			}

			#endregion

			const double localScale = -0.001;
			// The grid is inserted at the origin with the same negative scale as the other block
			// insertions here.
			scene.AddBlockInsertGrid(scenes, 0, new System.Windows.Point(0, 0), localScale);
		}

		/// <summary>
		/// Add to main scene last scene (XY or XZ) and its additional scenes.
		/// </summary>
		/// <param name="detailedScene">scene to add</param>
		/// <param name="allScenes">all scenes</param>
		/// <param name="inxLine">actual line of a rowen in the grid</param>
		private static void AddDetailedScenesToAll(TendonDetailedScenes detailedScene, Scene2D[,] allScenes, ref int inxLine)
		{
			// A null detailed scene adds no rows. Otherwise seven rows are written in a fixed
			// order, and only four of them get a label in column 0, leaving the rest of column 0
			// null.
			if (detailedScene != null)
			{
				allScenes[0, inxLine] = detailedScene.DimGridYZStationingLabel;
				allScenes[1, inxLine++] = detailedScene.DimGridYZStationing;
				allScenes[0, inxLine] = detailedScene.DimGridXPositionsYZLabelFrom;
				allScenes[1, inxLine++] = detailedScene.DimGridXPositionsYZ;
				allScenes[1, inxLine++] = detailedScene.DimGridXStationing;
				allScenes[0, inxLine] = detailedScene.StationingLabel;
				allScenes[1, inxLine++] = detailedScene.Stationing;
				allScenes[1, inxLine++] = detailedScene.SegmentCurvatureLabel;
				allScenes[0, inxLine] = detailedScene.DimGridYZLabelLevels;
				allScenes[1, inxLine++] = detailedScene.TendonShape;
				allScenes[1, inxLine++] = detailedScene.TendonName;
			}
		}

		/// <summary>
		/// Simple uncoiled view for report service.
		/// </summary>
		internal static bool UncoiledViewReport(CI.SceneDrw2D.Scene2D scene, IDesignMember designMember,
			TendonDesignerProject project, TendonDesignerPresentationSettings presentationSettings, ref int localScaleXY, ref int localScaleXZ)
		{
			Matrix baseMatrix;
			var actualCss = (CssViewModel)null;
			var actualTendon = (ITendon)null;
			// max. number of rows is 18 in sheet, scene occupy 2 rows 
			var highlightTendon = false;
			var dimensionLines = false;
			var highlightSpan = false;
			var memberDimLines = true;

			IConstructionStage stage = null;
			// Only a staged model gets a stage, the last one ordered by time. Otherwise stage
			// stays null.
			if (project.IsStructuralModelStaged)
			{
				var orderedStages = StructuralModelTools.ConstructionStageTools.GetConstructionStageOrderedByTime(project.StructuralModel);
				if (orderedStages is not null)
				{
					stage = orderedStages.LastOrDefault();
				}
			}

			// The report view has no tendon, no cross-section and no highlighting, dimension lines
			// off, member dimension lines on and member numbers off. The scale presets to 1 are
			// replaced by the out values of each call.
			var sceneXZ = new CI.SceneDrw2D.Scene2D();
			localScaleXZ = 1;
			var drawSettings = new UncoiledViewSetting(highlightTendon, highlightSpan, dimensionLines, memberDimLines, false);
			UncoiledViewPlane(designMember, null, actualCss, actualTendon, project, sceneXZ, Projection2D.XZ, 0,
				presentationSettings.UncoiledView.ScaleFactorXZ, drawSettings, presentationSettings, null, stage, out baseMatrix, out localScaleXZ, false);
			var sceneXY = new CI.SceneDrw2D.Scene2D();
			localScaleXY = 1;
			UncoiledViewPlane(designMember, null, actualCss, actualTendon, project, sceneXY, Projection2D.XY, 0,
				presentationSettings.UncoiledView.ScaleFactorXY, drawSettings, presentationSettings, null, stage, out baseMatrix, out localScaleXY, false);
			// XZ is stacked above XY. Both baseMatrix results are discarded, and the method always
			// returns true.
			var scenes = new List<Scene2D>();
			scenes.Add(sceneXZ);
			scenes.Add(sceneXY);
			const double localScale = -0.003;
			scene.AddBlockInsertStack(scenes, 0, new System.Windows.Point(0, 0), localScale, Scene2D.BlockInsertStack.Orientation.TopToDown);

			return true;
		}

		/// <summary>
		/// Generate uncoiled view (CCW, 90° to left and CCW).
		/// </summary>
		/// <param name="actualDesignMember">design member</param>
		/// <param name="activeContext">context loadcase/LCC of actualMemberContext, can be null.</param>
		/// <param name="actualCss">crosssection in which should be cutaway at beg/end</param>
		/// <param name="projection">projection projekce XZ/XY</param>
		/// <param name="drawSetting">selected actualMemberContext layers/positions/dimensionline</param>
		/// <param name="tendons">actual member tendons UI</param>
		/// <param name="stage">if null, last stage is used for project.</param>
		/// <param name="baseMatrix">matrix which scale the base scene; for compound scales the same matrix</param>
		/// <param name="localScale">scale when all compound parts are same</param>
		private static Rect UncoiledViewPlane(IDesignMember actualDesignMember, DesignMemberLoadCasePartContextVM activeContext,
			CssViewModel actualCss, ITendon actualTendon, TendonDesignerProject project, CI.SceneDrw2D.Scene2D scene, Projection2D projection,
		double elevation, double scale, UncoiledViewSetting drawSetting, TendonDesignerPresentationSettings presentationSettings,
		TendonsViewModel tendons, IConstructionStage stage, out Matrix baseMatrix, out int localScale, bool drawPretenCssPosition)
		{
			// initialize matrix
			localScale = 1;
			// The base matrix scales Y only. For example, scale 5 maps (1, 1) to (1, 5). It is
			// assigned before the null check so that both out values are set even on the early
			// return, and UncoiledViewPlaneScenes then replaces it.
			var matrix = new Matrix();
			matrix.Scale(1, scale);
			baseMatrix = matrix;
			if (actualDesignMember == null) return new Rect();

			var scenes = UncoiledViewPlaneScenes(actualDesignMember, activeContext, actualCss, actualTendon, project, projection, elevation, scale,
				drawSetting, presentationSettings, tendons, stage, out baseMatrix, out localScale, drawPretenCssPosition);

			// A null member or a null scene list yields an empty default Rect and draws nothing.
			if (scenes == null) return new Rect();

			const double localScaleComp = -0.001;

			var bs = scene.AddBlockInsertStack(scenes, 0, new System.Windows.Point(0, 0), localScaleComp, Scene2D.BlockInsertStack.Orientation.TopToDown);

			// The default Rect is a zero-size rectangle at (0, 0), not Rect.Empty, so the union
			// also contains the origin.
			Rect identifierBound = new Rect();
			identifierBound.Union(bs.Boundary);

			return identifierBound;

		}
	}
}
