using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Colors = System.Windows.Media.Colors;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using CI.SceneDrw2D;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using GALVENO.UI.Common.HtmlProtocol;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Common;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace ConModeler.Report.HtmlReport
{
	/// <summary>
	/// The report model of one connection item: its check results read once from the item, the
	/// governing results, the bolt results grouped by the plate they hold, the bill of material
	/// and the pictures the report shows. With createPictures the plates of the bill of material
	/// are drawn into the output folder.
	/// </summary>
	public class ConnItemReportModel : ProtocolModelBase, IDisposable
	{
		private readonly bool createPictures;
		private CheckResultsData results;
		private List<BOMData> bomItems;
		private List<BOMData> bomItemsForLargeDrawings;

		public ConnItemReportModel(IConnEditorItem editor, ReportSetupData setup, string outputDir, bool createPictures)
			: base(outputDir)
		{
			this.Editor = editor;
			this.Setup = setup;
			this.createPictures = createPictures;
		}

		public IConnEditorItem Editor { get; private set; }

		public ReportSetupData Setup { get; private set; }

		/// <summary>The gallery pictures written for this report: file name and caption.</summary>
		public IList<Tuple<string, string>> LastGeneratedGalleryPictures { get; private set; }

		private CheckResultsData Results
		{
			get
			{
				if (results == null)
				{
					InitializeModel();
				}

				return results;
			}
		}

		/// <summary>
		/// Reads the item's check results for all load cases.
		/// </summary>
		public void InitializeModel()
		{
			results = Editor.GetCheckResultsData(new CheckSetupData()) ?? new CheckResultsData();
		}

		public CodeType GetCodeType()
		{
			return ((IConnectionDataRepository)Editor).DataWs.HeaderData.DesignCode;
		}

		public IList<SummaryCheckResData> Summary => Results.Summary.Values.ToList();

		public IList<PlateCheckResData> PlateResults => Results.Plates.Values.ToList();

		public IList<PlateCheckLocalDeformation> PlateDeformationResults => Results.PlatesDeformation.Values.ToList();

		public IList<WeldCheckResDataAdapter> WeldResults => Results.Welds.Values.Select(w => new WeldCheckResDataAdapter(w, RequiredCulture)).ToList();

		public IList<BoltCheckResData> BoltResults => Results.Bolts.Values.ToList();

		public IList<BoltCheckResData> BoltResultsPre => Results.PreBolts.Values.ToList();

		public IList<BoltCheckResData> BoltResultsAnchor => Results.BoltsAnchor.Values.ToList();

		public IList<BoltCheckResData> BoltsAnchorCompression => Results.BoltsAnchorCompression.Values.ToList();

		public IList<BoltCheckResDataTimber> BoltResultsTimber => Results.BoltCheckResDataTimbers.Values.ToList();

		public IList<ConcreteBlockCheckResData> ConcreteBlockResults => Results.ConcreteBlocks.Values.ToList();

		public IList<BasePlateShearCheckResData> BasePlateShear => Results.BasePlateShear.Values.ToList();

		public IList<BucklingCheckData> Bucklings => Results.Bucklings.Values.ToList();

		public IList<StiffnessChekData> StiffnesessBending => Results.Stiffnesess.Values.ToList();

		public IList<StiffnessChekData> StiffnesessAxial => Results.StiffnesessAxial.Values.ToList();

		public IList<AnalysisCheckResData> TotalCapacity => Results.TotalCapacity.Values.ToList();

		public WeldCheckResData ExtremeWeldResult => Extreme(Results.Welds.Values);

		public BoltCheckResData ExtremeBoltResult => Extreme(Results.Bolts.Values);

		public BoltCheckResData ExtremePreBoltResult => Extreme(Results.PreBolts.Values);

		public BoltCheckResData ExtremeBoltResultAnchor => Extreme(Results.BoltsAnchor.Values);

		public BoltCheckResData ExtremeResultAnchorCompression => Extreme(Results.BoltsAnchorCompression.Values);

		public ConcreteBlockCheckResData ExtremeConreteBlockResult => Extreme(Results.ConcreteBlocks.Values);

		public BasePlateShearCheckResData ExtremeBasePlateResult => Extreme(Results.BasePlateShear.Values);

		public CostEstimationResults GetCostEstimationResults()
		{
			return Results.CostEstimationResults;
		}

		/// <summary>
		/// The load case of the governing plate result, the one the result pictures show.
		/// </summary>
		public string GetExtremeLCName()
		{
			return Extreme(Results.Plates.Values)?.LoadCase ?? string.Empty;
		}

		/// <summary>
		/// Bolt results of the kind the output type names, grouped by the key (in AllPlates) of the
		/// first plate their bolt grid holds; results of fasteners no grid ties to a plate are the
		/// rest.
		/// </summary>
		public void GetGroupedBoltResults(out IDictionary<int, IList<BoltCheckResData>> byPlate, out IList<BoltCheckResData> rest, ConnOutputType type)
		{
			Group(BoltResultsOf(type), out byPlate, out rest);
		}

		public void GetGroupedFatigueBoltResults(out IDictionary<int, IList<FatigueBoltCheckResData>> byPlate, out IList<FatigueBoltCheckResData> rest, bool anchors)
		{
			Group(anchors ? Results.FatigueAnchorChecks : Results.FatigueBoltChecks, out byPlate, out rest);
		}

		private IDictionary<int, BoltCheckResData> BoltResultsOf(ConnOutputType type)
		{
			switch (type)
			{
				case ConnOutputType.Standard:
				case ConnOutputType.Bolt:
				case ConnOutputType.BoltChekResult:
					return Results.Bolts;
				case ConnOutputType.Fasteners:
				case ConnOutputType.Preloaded:
				case ConnOutputType.PreloadBolt:
				case ConnOutputType.BoltPreloaded:
				case ConnOutputType.PreBoltChekResult:
					return Results.PreBolts;
				case ConnOutputType.AnchorCompression:
				case ConnOutputType.AnchorInCompression:
				case ConnOutputType.Compression:
				case ConnOutputType.AnchorChekResult_C:
					return Results.BoltsAnchorCompression;
				case ConnOutputType.BoltTimber:
				case ConnOutputType.TimberBolt:
					// Timber bolts' results are BoltCheckResDataTimber records, none of them a BoltCheckResData.
					return new Dictionary<int, BoltCheckResData>();
				default:
					return Results.BoltsAnchor;
			}
		}

		private void Group<T>(IDictionary<int, T> source, out IDictionary<int, IList<T>> byPlate, out IList<T> rest)
		{
			byPlate = new SortedDictionary<int, IList<T>>();
			var assigned = new HashSet<int>();
			IConnectionModel model = Editor.ConnectionModel;
			foreach (IFastenerGrid grid in model.ConnectorGrids.Values)
			{
				IPlate plate = grid.ConnectedParts?.Select(p => p.Plate).FirstOrDefault(p => p != null);
				if (plate == null)
				{
					continue;
				}

				int plateKey = model.AllPlates.FirstOrDefault(p => p.Value == plate).Key;
				foreach (IConnector fastener in grid.Fasteners)
				{
					if (source.TryGetValue(fastener.UniqueId, out T result) && assigned.Add(fastener.UniqueId))
					{
						if (!byPlate.TryGetValue(plateKey, out IList<T> list))
						{
							list = new List<T>();
							byPlate.Add(plateKey, list);
						}

						list.Add(result);
					}
				}
			}

			rest = source.Where(r => !assigned.Contains(r.Key)).Select(r => r.Value).ToList();
		}

		private static T Extreme<T>(IEnumerable<T> items) where T : BaseCheckResData
		{
			return items.OrderByDescending(i => i.MaxUnityCheck).FirstOrDefault();
		}

		/// <summary>
		/// Draws the item's overall check, strain check and equivalent stress pictures with their
		/// legends into the output folder; the files are the returned prefix plus "_Res03AXO.png",
		/// "_Res03Legend.png", "_Res01…" and "_Res02…".
		/// </summary>
		public string CreateResultScreenShotOfConnection(string fileName)
		{
			string prefix = Path.Combine(OutputDir, fileName);
			var checkSetup = new CheckSetupData();
			WriteResultPicture(prefix + "_Res01", eSelectedPresentation.eeqStrainCheck, checkSetup);
			WriteResultPicture(prefix + "_Res02", eSelectedPresentation.eeqStress, checkSetup);
			WriteResultPicture(prefix + "_Res03", eSelectedPresentation.eOverallCheck, checkSetup);
			return prefix;
		}

		private void WriteResultPicture(string prefix, eSelectedPresentation presentation, CheckSetupData checkSetup)
		{
			var drawSetup = new ConnectionDrawingSetup { SelectedPresentation = presentation, AnalysisResultsReady = true };
			ConnReportHelper.CreatePNGFileFromScene2D(Editor.CheckResultsScene(checkSetup, drawSetup, Results), 500, 500, prefix + "AXO.png");
			ConnReportHelper.CreatePNGFileFromScene2D(Editor.LegendScene(drawSetup, checkSetup, Results), 100, 500, prefix + "Legend.png");
		}

		/// <summary>The bill of material of the item; plates drawn in a regular picture.</summary>
		public IList<BOMData> BOMItems
		{
			get
			{
				CreateBOM();
				return bomItems;
			}
		}

		/// <summary>The item's plates whose outline is over three times longer than wide.</summary>
		public IList<BOMData> BOMItemsForLargeDrawings
		{
			get
			{
				CreateBOM();
				return bomItemsForLargeDrawings;
			}
		}

		private void CreateBOM()
		{
			if (bomItems != null)
			{
				return;
			}

			IConnectionModel model = Editor.ConnectionModel;
			string name = ((IConnectionDataRepository)Editor).DataWs.HeaderData.Name;
			var bom = new BOMData { Name = name };
			var large = new BOMData { Name = name };
			foreach (var beam in model.Beams.Values)
			{
				bom.Beams.Add(new BOMData.BeamData { CrossSection = beam.CrossSection?.Name, Length = beam.ReferenceLine?.GetLength() ?? 0 });
			}

			foreach (var plate in model.AllPlates)
			{
				Rect bounds = PlateBounds(plate.Value);
				int hash = PlateHash(plate.Value, bounds);
				bool isLarge = Math.Max(bounds.Width, bounds.Height) > 3 * Math.Min(bounds.Width, bounds.Height);
				BOMData target = isLarge ? large : bom;
				target.PlateIDs.Add(plate.Key);
				BOMData.PlateData same = target.Plates.FirstOrDefault(p => p.Hashcode == hash);
				if (same != null)
				{
					same.Count++;
					continue;
				}

				var data = new BOMData.PlateData { Thickness = plate.Value.Thickness, Width = bounds.Width, Height = bounds.Height, Count = 1, Source = plate.Value, Hashcode = hash };
				if (createPictures)
				{
					var scene = new Scene2D();
					DrawPlateShape(scene, plate.Value, model, false, Editor.Owner.UnitsProvider, true, false, false);
					data.PictureFileName = Path.Combine(OutputDir, "picBOMPlate" + (uint)Guid.NewGuid().GetHashCode() + ".png");
					ConnReportHelper.CreatePNGFileFromScene2D(scene, isLarge ? 300 : 150, 150, data.PictureFileName);
				}

				target.Plates.Add(data);
			}

			foreach (var weld in model.Welds)
			{
				BOMData.WeldData same = bom.Welds.FirstOrDefault(w => w.Type == weld.Value.WeldType && w.Size.Equals(weld.Value.Size) && w.Material == weld.Value.Material);
				if (same == null)
				{
					same = new BOMData.WeldData { Type = weld.Value.WeldType, Size = weld.Value.Size, Material = weld.Value.Material };
					bom.Welds.Add(same);
				}

				same.OverallLength += weld.Value.Geometry?.Line1?.GetLength() ?? 0;
				same.WeldIDs.Add(weld.Key);
			}

			foreach (var connector in model.AllConnectors.Values)
			{
				string type = connector.Properties.BoltAssemblyName;
				BOMData.BoltData same = bom.Bolts.FirstOrDefault(b => b.Type == type && b.Length.Equals(connector.Length));
				if (same == null)
				{
					same = new BOMData.BoltData { Type = type, Length = connector.Length };
					bom.Bolts.Add(same);
				}

				same.Count++;
			}

			bomItems = new List<BOMData> { bom };
			bomItemsForLargeDrawings = large.Plates.Any() ? new List<BOMData> { large } : new List<BOMData>();
		}

		private static Rect PlateBounds(IPlate plate)
		{
			return OutlineInLcs(plate).Aggregate(Rect.Empty, (r, p) => Rect.Union(r, p));
		}

		private static int PlateHash(IPlate plate, Rect bounds)
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F4}|{1:F4}|{2:F4}|{3}|{4}",
				plate.Thickness, bounds.Width, bounds.Height, plate.Material?.Name, plate.Geometry?.Outline?.Count).GetHashCode();
		}

		private static IEnumerable<Point> OutlineInLcs(IPlate plate)
		{
			return PolyLineInLcs(plate, plate.Geometry?.Outline);
		}

		private static IEnumerable<Point> PolyLineInLcs(IPlate plate, IPolyLine3D polyline)
		{
			if (polyline == null)
			{
				yield break;
			}

			foreach (ISegment3D segment in polyline.Segments)
			{
				IPoint3D p = plate.LCS.TransformToLCS(segment.StartPoint);
				yield return new Point(p.X, p.Y);
			}
		}

		/// <summary>
		/// Draws the plate's outline, openings and bolt holes in the plate's own plane. With
		/// shiftToPositiveZ the drawing is moved so that its lower left corner is at the origin;
		/// dimension lines give the overall width and height, ticks mark the outline's corners and
		/// the base surface hatches the plate.
		/// </summary>
		public static void DrawPlateShape(Scene2D scene, IPlate plate, IConnectionModel conModel, bool shiftToPositiveZ, IUnitsProvider units,
			bool addDimensionLines = true, bool addTicks = false, bool addBaseSurface = false)
		{
			if (plate == null)
			{
				return;
			}

			List<Point> outline = OutlineInLcs(plate).ToList();
			if (outline.Count < 2)
			{
				return;
			}

			Rect bounds = outline.Aggregate(Rect.Empty, (r, p) => Rect.Union(r, p));
			Vector shift = shiftToPositiveZ ? new Vector(-bounds.Left, -bounds.Top) : new Vector();
			Scene2D.Pen pen = Scene2D.CreatePen(Colors.Black, 1);
			scene.AddPolygon(outline.Select(p => p + shift), pen, addBaseSurface ? new Scene2D.Brush(Colors.LightGray) : null);
			foreach (IPolyLine3D opening in plate.Geometry.Openings)
			{
				scene.AddPolygon(PolyLineInLcs(plate, opening).Select(p => p + shift), pen, new Scene2D.Brush(Colors.White));
			}

			foreach (IFastenerGrid grid in conModel.ConnectorGrids.Values.Where(g => g.ConnectedParts != null && g.ConnectedParts.Any(p => p.Plate == plate)))
			{
				double radius = grid.FastenerProperties?.BoreHole / 2 ?? 0;
				foreach (IConnector fastener in grid.Fasteners)
				{
					IPoint3D inGcs = grid.LCS.TransformToGCS(new Point3D(fastener.PositionInGrid.X, fastener.PositionInGrid.Y, 0));
					IPoint3D inPlate = plate.LCS.TransformToLCS(inGcs);
					scene.AddCircle(new Point(inPlate.X, inPlate.Y) + shift, radius, new Scene2D.Brush(Colors.White));
				}
			}

			bounds.Offset(shift);
			if (addTicks)
			{
				double tick = Math.Max(bounds.Width, bounds.Height) * 0.02;
				foreach (Point p in outline.Select(p => p + shift))
				{
					scene.AddLine(new Point(p.X - tick, p.Y), new Point(p.X + tick, p.Y), pen);
					scene.AddLine(new Point(p.X, p.Y - tick), new Point(p.X, p.Y + tick), pen);
				}
			}

			if (addDimensionLines)
			{
				var converter = new PLConverter();
				double gap = Math.Max(bounds.Width, bounds.Height) * 0.1;
				double textHeight = gap * 0.5;
				var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
				scene.AddLine(new Point(bounds.Left, bounds.Top - gap), new Point(bounds.Right, bounds.Top - gap), pen);
				scene.AddText((string)converter.Convert(bounds.Width, typeof(string), null, culture), textHeight,
					new Point(bounds.Left + bounds.Width / 2, bounds.Top - gap * 1.2), 0, Scene2D.TextAlign.Center);
				scene.AddLine(new Point(bounds.Left - gap, bounds.Top), new Point(bounds.Left - gap, bounds.Bottom), pen);
				scene.AddText((string)converter.Convert(bounds.Height, typeof(string), null, culture), textHeight,
					new Point(bounds.Left - gap * 1.2, bounds.Top + bounds.Height / 2), 90, Scene2D.TextAlign.Center);
			}
		}

		public void Dispose()
		{
			results = null;
			bomItems = null;
			bomItemsForLargeDrawings = null;
		}
	}
}
