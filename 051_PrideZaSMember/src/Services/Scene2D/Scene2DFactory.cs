/*
 * Builds 2D scenes (result legends, cross-section drawings and coloured section results) from
 * presentation data and drawing setups, and renders any scene to a PNG. Each legend method reads a
 * value range from solver files or nonlinear results, formats a unit-aware title, and hands both
 * to shared CreateLegendScene overloads. The connection legend first points the shared FEM
 * analysis model at the load case's result directory through SetCalcCaseData, then prepares
 * results. The LBA and surface legends open solver result files, scan node deformations for
 * extremes and close the files. PNG output lays out an off-screen WPF control on the application
 * dispatcher and writes its pixels to a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using AnalysisModel;
using CI.Common.Tools;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Mesh;
using CI.GraphicModel.Strategy.RegionStrategy;
using GALVENO.Results;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using ConModeler;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Structure;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;

namespace PrideZa.SMember.Services.Scene2D
{
	public static partial class Scene2DFactory
	{
		#region Create Scene2D

		/// <summary>
		/// Legend for check results; the title is a localized default unless a concrete
		/// presentation value type is selected.
		/// </summary>
		public static CI.SceneDrw2D.Scene2D CreateCheckLegendScene(IPresentationData source, ResultsDrawingSetup drawSetup)
		{
			var title = CiLang.CI.Get(21674);
			// Only a ref slot for the callee; whatever it holds afterwards is discarded here.
			Isobands isobands = default;
			if (drawSetup.ConcreteDrawingSettings.PresentationValueType != ConcretePresentationValueType.None)
			{
				// Enum.Parse matches by name, so the selected ConcretePresentationValueType must
				// have a CheckValueType member with the same name, otherwise an ArgumentException
				// is thrown.
				title = GetCheckTitleFromCheckValueType((CheckValueType)Enum.Parse(typeof(CheckValueType), drawSetup.ConcreteDrawingSettings.PresentationValueType.ToString()));
			}

			return CreateCheckLegendScene(source.Results.FemResults.CheckResults, ref isobands, title);
		}

		public static CI.SceneDrw2D.Scene2D CreateLegendScene(IPresentationData source,
			ConModeler.ConnectionPlugIn.ConnectionDrawingSetup drawSetup,
			ConModeler.ConnectionPlugIn.CheckSetupData checkSetup,
			ConModeler.ConnectionPlugIn.IConnectionSetup connectionAnalysisSetup)
		{
			// Runs before PrepareResults so the shared analysis model already carries the analysis
			// type and directory for the drawn load case.
			SetCalcCaseData(drawSetup, drawSetup.IdLoadCase, source);
			new ConnectionResultsProvider().PrepareResults(source, drawSetup, checkSetup, connectionAnalysisSetup);
			// Reads CheckResults only after PrepareResults has run on the same source.
			return CreateConnectionLegendScene(source.Results.FemResults.CheckResults, null);
		}

		/// <summary>
		/// Legend for the selected LBA mode, ranging from zero to the largest node displacement
		/// magnitude. An empty scene is returned if there is no substructure model, no LBA model,
		/// no matching load case, no LBA directory for it, no solver status or no eigenvalues.
		/// </summary>
		public static CI.SceneDrw2D.Scene2D CreateLBALegendSceneForConcrete(IPresentationData source, ResultsDrawingSetup drawSetup)
		{
			ISubStructure substructure = null;
			// The substructure is only used to test that a model exists.
			SubStructureHelper.CreateSubStructure(source.ProjectData.GetContainer<ISubStructure>(), source.ApplicationData, out substructure);

			if (substructure?.Model is not null)
			{
				IAnalysisModel analysisModel = source.Results.FemResults.LbaAnalysisModel;
				if (analysisModel is null)
				{
					return new CI.SceneDrw2D.Scene2D();
				}

				var femResults = source.Results.FemResults;
				var ssModel = source.Model as ISteelStructureModel;
				// Find returns null when no load case has the setup's id, which falls through to
				// the empty scene.
				ILoadCase loadCase = ssModel.GetLoadCases().ToList().Find(ll => ll.Id == drawSetup.LoadCaseId);
				if (loadCase is not null)
				{
					// Converts the one-based setting to a zero-based mode index, e.g. a setting of
					// 1 reads mode 0.
					var modeIndex = drawSetup.LBADrawingNumberOfBins - 1;
					string directory = string.Empty;
					if (femResults.LbaNasDirectories.TryGetValue(loadCase.Id, out directory))
					{
						// The directory must be set before the solver status and eigenvalues are
						// read, since they are taken for that load case.
						analysisModel.Directory = directory;
						if (analysisModel.TryGetSolverStatus(out ISolverStatus status))
						{
							if (analysisModel.EigenValues.Count > 0)
							{
								var solverFiles = new SolverK2Files();
								solverFiles.OpenLba(analysisModel);

								// Starts at zero rather than double.MinValue, so the legend always
								// starts at 0 and a model with no nodes gives a 0..0 range.
								double maxValue = 0d;
								foreach (IPoint3D point in analysisModel.Nodes)
								{
									// Each node is looked up by its model item id and the
									// deformation of the chosen mode is taken.
									DeformationVector deformation = solverFiles.GetNodeResults((point as IModelItem).Id).GetDeformation(modeIndex);
									var vector = new Vector3D(deformation.Dx, deformation.Dy, deformation.Dz);
									maxValue = Math.Max(maxValue, vector.Magnitude());
								}

								solverFiles.CloseLba();

								var unitConverter = new CheckValueConverter();
								string legendTitle = CiLang.CI.Get(34160);
								// Formats the value 1 with the converter; the resulting text is
								// placed in the title between two localized fragments, the same
								// pattern every legend here uses.
								string textPattern = unitConverter.Convert(value: 1d, targetType: typeof(string), parameter: "", culture: System.Globalization.CultureInfo.CurrentCulture).ToString();

								return CreateLegendScene(0d, maxValue, unitConverter,
									legendTitle + CiLang.CI.Get(49791) + textPattern + CiLang.CI.Get(26147),
									"", -0.004, 16);
							}
						}
					}
				}
			}

			return new CI.SceneDrw2D.Scene2D();
		}

		public static CI.SceneDrw2D.Scene2D CreateNLALegendSceneForConcrete(IPresentationData source, ResultsDrawingSetup drawSetup, FrameNLAAnalysisResults frameResult)
		{
			// Same by-name enum mapping as in CreateCheckLegendScene; the range comes from the
			// concrete NLA data of the setup's load case.
			var valueType = (CheckValueType)Enum.Parse(typeof(CheckValueType), drawSetup.ConcreteDrawingSettings.PresentationValueType.ToString());

			Tuple<double, double> minMaxValue = frameResult.GetMinMaxValueForCLNAData(drawSetup.LoadCaseId, valueType);
			return CreateNLALegendScene(valueType, minMaxValue.Item1, minMaxValue.Item2);
		}

		public static CI.SceneDrw2D.Scene2D CreateNLALegendSceneForReinforcement(IPresentationData source, ResultsDrawingSetup drawSetup, FrameNLAAnalysisResults frameResult)
		{
			// Same mapping as the concrete variant, but the range is read from the reinforcement
			// NLA data.
			var valueType = (CheckValueType)Enum.Parse(typeof(CheckValueType), drawSetup.ConcreteDrawingSettings.PresentationValueType.ToString());

			Tuple<double, double> minMaxValue = frameResult.GetMinMaxValueForReinforcementNLAData(drawSetup.LoadCaseId, valueType);
			return CreateNLALegendScene(valueType, minMaxValue.Item1, minMaxValue.Item2);
		}

		/// <summary>
		/// Shared by the NLA legends and the section drawings; when GetUnitConverter returns null
		/// the title gets an empty unit text.
		/// </summary>
		public static CI.SceneDrw2D.Scene2D CreateNLALegendScene(CheckValueType concreteValueType, double min, double max)
		{
			var unitConverter = GetUnitConverter(concreteValueType);
			var textPattern = unitConverter is not null ?
				unitConverter.Convert(value: 1d, targetType: typeof(string), parameter: "", culture: System.Globalization.CultureInfo.CurrentCulture).ToString() : string.Empty;

			return CreateLegendScene(min, max, unitConverter,
				GetCheckTitleFromCheckValueType(concreteValueType) + CiLang.CI.Get(49791) + textPattern + CiLang.CI.Get(26147),
				"", false, -0.004, 16, false);
		}

		/// <summary>
		/// Legend for result mesh in IOM
		/// </summary>
		public static CI.SceneDrw2D.Scene2D CreateSurfaceNLALegendScene(IPresentationData source, ResultsDrawingSetup drawSetup, FrameNLAAnalysisResults frameResult)
		{
			ConcreteResults concreteData = null;
			MemberSurfaceMesh surfaceMesh = null;

			// The four total long-term replacement strain types are computed here from node
			// deformations; every other type goes to the NLA min/max path in the else branch.
			if (drawSetup.ConcreteDrawingSettings.PresentationValueType == ConcretePresentationValueType.TotalLongReplacementStrain
				|| drawSetup.ConcreteDrawingSettings.PresentationValueType == ConcretePresentationValueType.TotalLongReplacementStrainX
				|| drawSetup.ConcreteDrawingSettings.PresentationValueType == ConcretePresentationValueType.TotalLongReplacementStrainY
				|| drawSetup.ConcreteDrawingSettings.PresentationValueType == ConcretePresentationValueType.TotalLongReplacementStrainZ)
			{
				// surface NLA
				var analysisModel = source.Results.FemResults.NlaAnalysisModel;
				var ssModel = source.Model as ISteelStructureModel;
				if (frameResult is not null)
				{
					// The load case key here comes from source.DrawingSetup, not from the
					// drawSetup parameter.
					if (frameResult.ConcreteResults?.TryGetValue(source.DrawingSetup.LoadCaseId, out concreteData) == true)
					{
						var solverFiles = new SolverK2Files();
						solverFiles.Open(analysisModel);

						// If no member has a surface mesh, these stay at double.MaxValue and
						// double.MinValue and are passed to the legend unchanged.
						double minX = double.MaxValue;
						double maxX = double.MinValue;

						foreach (var designMember in ssModel.MainSubStructure.Model.DesignMembers)
						{
							foreach (var member in designMember.DesignMember.Members.OfType<IMember1D>())
							{
								// Only 1D members of design members that have a surface mesh
								// contribute to the range.
								if (frameResult.MemberSurfaceMeshes.TryGetValue(member.Id, out surfaceMesh))
								{
									foreach (var femSurface in surfaceMesh.FemSurfaces)
									{
										// Each FEM surface is loaded before its FemElementId is
										// read.
										femSurface.Value.Load();
										int femId = femSurface.Value.FemElementId;
										// The element found is used at once, so each surface's
										// FemElementId must match an element in FemElements1D.
										var femElement = analysisModel.FemElements1D.FirstOrDefault(it => it.ID == femId);
										// Deformations of result index 0 are read at the element's
										// begin and end nodes.
										var defPlus = solverFiles.GetNodeResults(femElement.BeginNodeId).GetDeformation(0);
										var defMin = solverFiles.GetNodeResults(femElement.EndNodeId).GetDeformation(0);

										double currentMin = 0;
										double currentMax = 0;
										switch (drawSetup.ConcreteDrawingSettings.PresentationValueType)
										{
											// The plain strain type uses the 3D displacement
											// length at each end; the X, Y and Z types use the
											// signed component, so their range can go below zero.
											case ConcretePresentationValueType.TotalLongReplacementStrain:
												var defPlus1 = new Vector3D(defPlus.Dx, defPlus.Dy, defPlus.Dz);
												currentMin = defPlus1.Magnitude();
												var defMin1 = new Vector3D(defMin.Dx, defMin.Dy, defMin.Dz);
												currentMax = defMin1.Magnitude();
												break;
											case ConcretePresentationValueType.TotalLongReplacementStrainX:
												currentMin = defPlus.Dx;
												currentMax = defMin.Dx;
												break;
											case ConcretePresentationValueType.TotalLongReplacementStrainY:
												currentMin = defPlus.Dy;
												currentMax = defMin.Dy;
												break;
											case ConcretePresentationValueType.TotalLongReplacementStrainZ:
												currentMin = defPlus.Dz;
												currentMax = defMin.Dz;
												break;
										}

										// Both end values widen the range, e.g. begin 0.002 and
										// end -0.001 give minX -0.001 and maxX 0.002.
										minX = Math.Min(minX, currentMin);
										maxX = Math.Max(maxX, currentMin);
										minX = Math.Min(minX, currentMax);
										maxX = Math.Max(maxX, currentMax);
									}
								}
							}
						}

						solverFiles.Close();

						var unitConverter = new CheckValueConverter();
						string textPattern =
							unitConverter.Convert(
								value: 1d,
								targetType: typeof(string),
								parameter: "",
								culture: System.Globalization.CultureInfo.CurrentCulture).ToString();

						// Only the four strain types can reach this point, so the empty default is
						// never used in this branch.
						var legendTitle = drawSetup.ConcreteDrawingSettings.PresentationValueType switch
						{
							ConcretePresentationValueType.TotalLongReplacementStrain => "Total replacement strain for long-term design".StrMarkup(),
							ConcretePresentationValueType.TotalLongReplacementStrainX => "Total replacement strain for long-term design X".StrMarkup(),
							ConcretePresentationValueType.TotalLongReplacementStrainY => "Total replacement strain for long-term design Y".StrMarkup(),
							ConcretePresentationValueType.TotalLongReplacementStrainZ => "Total replacement strain for long-term design Z".StrMarkup(),
							_ => string.Empty
						};

						return CreateLegendScene(minX, maxX, unitConverter,
							legendTitle + CiLang.CI.Get(49791) + textPattern + CiLang.CI.Get(26147),
							"", -0.004, 16);
					}
				}

				// Returned when frameResult is null or it has no concrete results for the load
				// case.
				return new CI.SceneDrw2D.Scene2D();
			}
			else
			{
				// Same by-name enum mapping; a null frameResult throws in this branch.
				CheckValueType valueType = (CheckValueType)Enum.Parse(typeof(CheckValueType), drawSetup.ConcreteDrawingSettings.PresentationValueType.ToString());

				Tuple<double, double> minMaxValue = frameResult.GetMinMaxValueForCLNAData(drawSetup.LoadCaseId, valueType);
				var unitConverter = GetUnitConverter(valueType);
				var textPattern = unitConverter is not null ?
					unitConverter.Convert(value: 1d, targetType: typeof(string), parameter: "", culture: System.Globalization.CultureInfo.CurrentCulture).ToString() : string.Empty;

				return CreateLegendScene(minMaxValue.Item1, minMaxValue.Item2, unitConverter,
					GetCheckTitleFromCheckValueType(valueType) + CiLang.CI.Get(49791) + textPattern + CiLang.CI.Get(26147),
					"", false, -0.004, 16, false);
			}
		}

		public static CI.SceneDrw2D.Scene2D CreateDrawingOfCrossSection(ICrossSection css)
		{
			var scene = new CI.SceneDrw2D.Scene2D();
			CrossSectionDrawingHelper.DrawCss(css, scene, null, true, null, true, true, null, 0d, null);
			return scene;
		}

		/// <summary>
		/// Fills resultScene with the section's isoband mesh and legend with a matching legend;
		/// long-term analysis switches to the long-term NLA results.
		/// </summary>
		public static void CreateDrawingOfConcreteResultSection(IPresentationData source, int lcId, int sectionId, CheckValueType valueType, string title, out CI.SceneDrw2D.Scene2D resultScene, out CI.SceneDrw2D.Scene2D legend)
		{
			FrameNLAAnalysisResults nlaResults = source.Results.NonlinearResults.NlaResults;
			if (source.DrawingSetup.AnalysisType.AnalysisType == AnalysisModel.SolverAnalysisType.LongTermAnalysis)
			{
				nlaResults = source.Results.NonlinearResults.LongTermNlaResults;
			}

			// The mesh also gives min and max; the non-utilization branch replaces them with the
			// range for the whole load case (it does not depend on sectionId), so every section of
			// a load case shares one colour scale with its legend.
			nlaResults.GetSectionResultMesh(lcId, sectionId, valueType, true,
				out IDictionary<int, IPoint3D> points,
				out IList<IAnalysisElemBase> elements,
				out IDictionary<int, ElementValuesBase> values,
				out double min,
				out double max);

			Tuple<double, double> minMaxValue = nlaResults.GetMinMaxValueForCLNAData(lcId, valueType);
			var isobands = new Isobands(20);
			if (valueType == CheckValueType.UtilizationLongTerm || valueType == CheckValueType.Utilization)
			{
				// Passed by ref, so the isobands the legend call leaves behind supply the levels
				// used to colour the mesh below.
				legend = CreateCheckLegendScene(source.Results.FemResults.CheckResults, ref isobands, title);
			}
			else
			{
				min = minMaxValue.Item1;
				max = minMaxValue.Item2;
				// The limits use 16 as the last argument, the same number passed for the NLA
				// legend, so the section colours and the legend are set up alike.
				isobands.SetLimits(min, max, 1d, false, 16);
				legend = CreateNLALegendScene(valueType, min, max);
			}

			// With no mesh points, the level-only isobands object is drawn as is.
			if (points.Any())
			{
				var resultIsobands = new Isobands(20);
				// A fresh Isobands is computed over the mesh using the legend's levels and the
				// default palette, then replaces the level-only one.
				resultIsobands.Calculate(isobands.Levels, points, Isobands.DefaultPalette, elements, values);
				isobands = resultIsobands;
			}

			resultScene = new CI.SceneDrw2D.Scene2D();
			resultScene.BackgroundColor = WhiteColor;
			resultScene.Transformation.TypeCoordinate = CI.SceneDrw2D.Scene2D.TypeCoordinate.Cartesian;
			resultScene.DrawIsobands(isobands, 1d);
		}

		/// <summary>
		/// Draws the cross-section with each reinforcement bar as a circle coloured by its result,
		/// and rings and labels the bars with the lowest and highest value.
		/// </summary>
		public static void CreateDrawingOfReinfResultSection(IPresentationData source, int lcId, int sectionId, CheckValueType valueType, string title, out CI.SceneDrw2D.Scene2D resultScene, out CI.SceneDrw2D.Scene2D legend)
		{
			FrameNLAAnalysisResults nlaResults = source.Results.NonlinearResults.NlaResults;
			if (source.DrawingSetup.AnalysisType.AnalysisType == AnalysisModel.SolverAnalysisType.LongTermAnalysis)
			{
				nlaResults = source.Results.NonlinearResults.LongTermNlaResults;
			}

			resultScene = new CI.SceneDrw2D.Scene2D();
			resultScene.BackgroundColor = WhiteColor;
			resultScene.Transformation.TypeCoordinate = CI.SceneDrw2D.Scene2D.TypeCoordinate.Cartesian;
			// Stays an empty scene, and resultScene keeps only its background, when any of the
			// three lookups below fails.
			legend = new CI.SceneDrw2D.Scene2D();

			double rotation = 0d;
			var barPen = new CI.SceneDrw2D.Scene2D.Pen(BarBorderColor, 0d);
			var extremePen = new CI.SceneDrw2D.Scene2D.Pen(ExtremeMarkerColor, 0.01);
			IValueConverter unitConverter = GetUnitConverter(valueType);

			// Chain of lookups: load case results, then the section's result, then the mesh that
			// result refers to.
			if (nlaResults.SectionResults.TryGetValue(lcId, out ConcreteResults concreteResults)
				&& concreteResults.CssResults.TryGetValue(sectionId, out CssResult cssResult)
				&& nlaResults.CssMeshes.TryGetValue(cssResult.CssMeshId, out CssMesh cssMesh))
			{
				CrossSectionDrawingHelper.DrawCss(cssMesh.CssData.CrossSection, resultScene, null, true, null, true, true, null, 0d, null);

				var barsScene = new CI.SceneDrw2D.Scene2D();
				var isobands = new Isobands(20);
				// Utilization types take their colours from the check legend; other types get
				// limits from the reinforcement range of the whole load case.
				if (valueType == CheckValueType.UtilizationLongTerm || valueType == CheckValueType.Utilization)
				{
					legend = CreateCheckLegendScene(source.Results.FemResults.CheckResults, ref isobands, title);
				}
				else
				{
					Tuple<double, double> minMaxValue = nlaResults.GetMinMaxValueForReinforcementNLAData(lcId, valueType);
					isobands.SetLimits(minMaxValue.Item1, minMaxValue.Item2, 1d, false, 16);
					legend = CreateNLALegendScene(valueType, minMaxValue.Item1, minMaxValue.Item2);
				}

				string textPattern = unitConverter is not null ?
					unitConverter.Convert(value: 1d, targetType: typeof(string), parameter: "", culture: System.Globalization.CultureInfo.CurrentCulture).ToString() : string.Empty;

				Bar minBar = null;
				Bar maxBar = null;
				// Strict comparisons below mean ties keep the first bar found; with a single bar
				// it becomes both minBar and maxBar.
				double minValue = double.MaxValue;
				double maxValue = double.MinValue;

				foreach (Bar bar in cssMesh.Bars)
				{
					ResultValue resultValue = cssResult.BarResults[bar.Id];
					double value = resultValue.Value.GetValue(valueType);
					if (value < minValue)
					{
						minBar = bar;
						minValue = value;
					}

					if (value > maxValue)
					{
						maxBar = bar;
						maxValue = value;
					}

					// Bar colour comes from the same isobands as the legend, so colours match the
					// legend scale.
					var brush = new CI.SceneDrw2D.Scene2D.Brush(isobands.GetColor(value));
					var barScene = new CI.SceneDrw2D.Scene2D();
					// Without a converter the raw number is shown; the text is attached to the
					// bar's sub-scene as its label.
					string valueText = unitConverter is null
						? resultValue.Value.GetValue(valueType).ToString()
						: unitConverter.Convert(value, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture).ToString();

					barScene.AddCircle(new System.Windows.Point[] { bar.Position }, bar.Diameter / 2d, barPen, brush, null);
					barsScene.AddScene(barScene, 1d, rotation, default(System.Windows.Point), valueText + CiLang.CI.Get(21674) + textPattern, null, "");
				}

				var font = CI.SceneDrw2D.Scene2D.FontPattern.Default;
				// A semi-transparent white background (alpha 100) keeps the extreme labels
				// readable over the drawing.
				font.BackgroundColor = System.Windows.Media.Color.FromArgb(100, 255, 255, 255);

				if (minBar is not null)
				{
					// The marker ring sits 0.006 outside the bar radius so the filled bar stays
					// visible inside it.
					barsScene.AddCircle(new System.Windows.Point[] { minBar.Position }, minBar.Diameter / 2d + 0.006, extremePen, null);
					string minText = unitConverter is not null
						? unitConverter.Convert(minValue, typeof(string), null, null).ToString()
						: minValue.ToString();
					// The label is placed one diameter right and up from the bar centre, aligned
					// at its left bottom corner.
					barsScene.AddText(minText + CiLang.CI.Get(21674) + textPattern, -0.0035,
						new System.Windows.Point(minBar.Position.X + minBar.Diameter, minBar.Position.Y + minBar.Diameter),
						0d, CI.SceneDrw2D.Scene2D.TextAlign.LeftBottom, font, null);
				}

				if (maxBar is not null)
				{
					barsScene.AddCircle(new System.Windows.Point[] { maxBar.Position }, maxBar.Diameter / 2d + 0.006, extremePen, null);
					string maxText = unitConverter is not null
						? unitConverter.Convert(maxValue, typeof(string), null, null).ToString()
						: maxValue.ToString();
					barsScene.AddText(maxText + CiLang.CI.Get(21674) + textPattern, -0.0035,
						new System.Windows.Point(maxBar.Position.X + maxBar.Diameter, maxBar.Position.Y + maxBar.Diameter),
						0d, CI.SceneDrw2D.Scene2D.TextAlign.LeftBottom, font, null);
				}

				resultScene.AddScene(barsScene, 1d, rotation, default(System.Windows.Point), string.Empty, null, "");
			}
		}

		#endregion

		#region Create LegendScene without Controls

		/// <summary>
		/// Returns null for any value type not listed; every caller checks for null and then shows
		/// no unit text.
		/// </summary>
		private static IValueConverter GetUnitConverter(PrideZa.Structure.Results.CheckValueType valueType)
		{
			switch (valueType)
			{
				case CheckValueType.Strain:
					return new StrainConverter();
				case CheckValueType.Stress:
					return new StressConverter();
				case CheckValueType.CheckValue:
				case CheckValueType.Utilization:
				case CheckValueType.UtilizationLongTerm:
					// there is no need to convert numbers that are 0..1, 0..100, ..
					return new CheckValueConverter();
			}

			return null;
		}

		/// <summary>
		/// FileMode.CreateNew throws an IOException if the file already exists, so the caller must
		/// choose a new path.
		/// </summary>
		internal static void CreatePNGFileFromScene2D(CI.SceneDrw2D.Scene2D scene, double pictWidth, double pictHeight, string outFileName, bool student)
		{
			using (FileStream stream = new FileStream(outFileName, FileMode.CreateNew))
			{
				CreatePNGFileFromScene2D(scene, pictWidth, pictHeight, stream, student);
				stream.Close();
			}
		}

		internal static void CreatePNGFileFromScene2D(CI.SceneDrw2D.Scene2D scene, double pictWidth, double pictHeight, System.IO.Stream stream, bool student)
		{
			// WPF controls must be created and rendered on the UI thread; Invoke blocks until
			// rendering is done and needs Application.Current to be set.
			System.Windows.Application.Current.Dispatcher.Invoke(() =>
			{
				var grid = new Grid();

				var sc = new GALVENO.ControlLibraryWpf.Controls.TwoScene2DControl()
				{
					Margin = new System.Windows.Thickness(0),
				};
				grid.Children.Add(sc);
				grid.Width = pictWidth;
				grid.Height = pictHeight;
				// The grid is never shown in a window, so Measure and Arrange give it its size
				// before anything is drawn.
				grid.Measure(new System.Windows.Size(pictWidth, pictHeight));
				var rect = new System.Windows.Rect(new System.Windows.Size(pictWidth, pictHeight));
				grid.Arrange(rect);

				// In student mode both presenters get the same watermark text.
				if (student)
				{
					sc.LeftPresenter.WaterMark = ConModeler.Properties.Resources.StudentVersion;
					sc.RightPresenter.WaterMark = ConModeler.Properties.Resources.StudentVersion;
				}
				sc.SceneLeft = scene;
				sc.Split = 1;

				// Layout is updated after the scene is assigned so ZoomAll works on the
				// presenter's current size.
				grid.UpdateLayout();
				sc.LeftPresenter.ZoomAll(dynmisc: 3);

				// At 96 DPI one device-independent unit is one pixel, so the PNG is pictWidth by
				// pictHeight pixels.
				CI.Common.Tools.BitmapFactory.WritePNG(grid, stream, (int)grid.Width, (int)grid.Height, 96, 96);
			});
		}

		/// <summary>
		/// Points the shared FEM analysis model at the result directory of the given load case for
		/// the setup's analysis type. It changes nothing when FemResults is null, when the type is
		/// not one of the four cases, or when the load case has no directory for that type.
		/// </summary>
		private static void SetCalcCaseData(ConnectionDrawingSetup drawSetup, int actualIdLoadCase, IPresentationData source)
		{
			if (source.Results.FemResults is not null)
			{
				switch (drawSetup.AnalysisType.AnalysisType)
				{
					case AnalysisModel.SolverAnalysisType.FrameLin:
						{
							// Each case reads its own directory map; type and directory are set
							// together so they always describe the same result set.
							if ((source.Results.FemResults.FrameLinNasDirectories.TryGetValue(actualIdLoadCase, out string directory)))
							{
								source.Results.FemResults.AnalysisModel.AnalysisType = AnalysisModel.SolverAnalysisType.FrameLin;
								source.Results.FemResults.AnalysisModel.Directory = directory;
							}
							break;
						}
					case AnalysisModel.SolverAnalysisType.GmNia:
						{
							if ((source.Results.FemResults.GmniaNasDirectories.TryGetValue(actualIdLoadCase, out string directory)))
							{
								source.Results.FemResults.AnalysisModel.AnalysisType = AnalysisModel.SolverAnalysisType.GmNia;
								source.Results.FemResults.AnalysisModel.Directory = directory;
							}
							break;
						}

					case AnalysisModel.SolverAnalysisType.Analysis:
						{
							if ((source.Results.FemResults.MnaNasDirectories.TryGetValue(actualIdLoadCase, out string directory)))
							{
								source.Results.FemResults.AnalysisModel.AnalysisType = AnalysisModel.SolverAnalysisType.Analysis;
								source.Results.FemResults.AnalysisModel.Directory = directory;
							}

							break;
						}

					case AnalysisModel.SolverAnalysisType.BucklingAnalysis:
						{
							if ((source.Results.FemResults.LbaNasDirectories.TryGetValue(actualIdLoadCase, out string directory)))
							{
								source.Results.FemResults.AnalysisModel.AnalysisType = AnalysisModel.SolverAnalysisType.BucklingAnalysis;
								source.Results.FemResults.AnalysisModel.Directory = directory;
							}

							break;
						}
				}
			}
		}

		#endregion
	}
}
