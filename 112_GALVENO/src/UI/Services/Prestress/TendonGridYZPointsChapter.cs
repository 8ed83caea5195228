/*
 * Reports where each tendon passes the Y and Z grid levels of its spacers, built when the data
 * context becomes a list of tendons. For each tendon other than a pretensioned group,
 * SetItemSourceTendon gathers its intersection points in the XY and XZ projections into per-plane
 * lists. A tendon is recorded in TendonsIdInTable if either projection has any points. Each
 * intersection then gets its distances to the cross-section edges at that beam position, scaled by
 * the factors from the uncoiled view report. A plane that has intersections gets a levels table
 * and an intersections table, and sets its spacer flag.
 */
using CI.Common.CheckMember;
using GALVENO.Prestress.TendonDesignerProject;
using CI.SceneDrw2D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Prestress.Settings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Prestress
{
	public class TendonGridYZPointsChapter : HtmlProtocolChapter
	{
		private IDesignMember designMember;
		private TendonDesignerProject project;
		private TendonDimLineGridYZSetting gridSettingY;
		private TendonDimLineGridYZSetting gridSettingZ;

		public TendonGridYZPointsChapter(IDesignMember designMember, TendonDesignerProject project, TendonDimLineGridYZSetting gridSettingY, TendonDimLineGridYZSetting gridSettingZ)
		{
			this.designMember = designMember;
			this.project = project;
			this.gridSettingY = gridSettingY;
			this.gridSettingZ = gridSettingZ;
			this.DataContextChanged += OnDataContextChanged;

			// Both flags stay false until SetItemsSource finds intersections in the matching
			// plane.
			this.SpacerYTable = false;
			this.SpacerZTable = false;
		}

		public bool SpacerYTable
		{
			get;
			set;
		}

		public bool SpacerZTable
		{
			get;
			set;
		}

		/// <summary>
		/// Rebuilt on each SetItemsSource run with the tendons that have at least one intersection
		/// in either plane.
		/// </summary>
		public IList<ITendon> TendonsIdInTable
		{
			get;
			set;
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as TendonGridYZPointsChapter).SetItemsSource();
		}

		private void SetItemsSource()
		{
			// Any other context type leaves the chapter empty.
			if (DataContext is IList<ITendon> tendons)
			{
				Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml") });

				List<TendonGridYZData> tendonLevelsY = new List<TendonGridYZData>();
				List<TendonGridYZData> tendonLevelsZ = new List<TendonGridYZData>();
				List<TendonGridYZLine> tendonIntersectionsY = new List<TendonGridYZLine>();
				List<TendonGridYZLine> tendonIntersectionsZ = new List<TendonGridYZLine>();

				int length = 1;
				int height = 1;
				// The report fills length and height through ref; they start at 1 so the scaling
				// is neutral if the report leaves them unchanged.
				TendonDesignerViewModel.UncoiledViewReport(new Scene2D(), designMember, project, new TendonDesignerPresentationSettings(), ref length, ref height);
				Matrix scaleXY = new Matrix();
				// Scales only the Y coordinate, so transforming (0, d) yields d × length; for
				// example, a length of 2 turns an offset of 0.3 into 0.6.
				scaleXY.Scale(1, length);
				Matrix scaleXZ = new Matrix();
				scaleXZ.Scale(1, height);

				TendonsIdInTable = new List<ITendon>();

				// Pretensioned tendon groups are not placed on the grid.
				foreach (ITendon tendon1 in tendons.Where(t => !(t is IPretensionedTendonGroup)))
				{
					bool intersectionY = false;
					SetItemSourceTendon(tendon1, CI.Geometry2D.Projection2D.XY, gridSettingY, tendonIntersectionsY, tendonLevelsY, out intersectionY);
					bool intersectionZ = false;
					SetItemSourceTendon(tendon1, CI.Geometry2D.Projection2D.XZ, gridSettingZ, tendonIntersectionsZ, tendonLevelsZ, out intersectionZ);

					if (intersectionY || intersectionZ)
					{
						TendonsIdInTable.Add(tendon1);
					}
				}

				bool minimized = true;
				foreach (var interY in tendonIntersectionsY)
				{
					List<TendonGeometryOperation.CssInfo> cssI = null;
					// Looks up the cross-section at the intersection's beam position among the
					// design member's 1D members; only the first result is used.
					TendonGeometryOperation.GetCrossSection(interY.Xbeam, minimized, designMember.Members.OfType<IMember1D>().ToList(), ref cssI);

					if (cssI != null && cssI.Count > 0)
					{
						var cssIn = cssI.First();
						if (cssIn != null)
						{
							// Computes the distance from the section's left and right bounds,
							// shifted by the Y eccentricity, to the tendon's Y coordinate.
							// Example: Left = -0.4, eccentricity 0 and Yaxis 0.1 give -0.5 before
							// scaling.
							interY.YfromMin = scaleXY.Transform(new Point(0, cssIn.Css.Bounds.Left + cssIn.Ecc.DirectionY - interY.Yaxis)).Y;
							interY.YfromMax = scaleXY.Transform(new Point(0, cssIn.Css.Bounds.Right + cssIn.Ecc.DirectionY - interY.Yaxis)).Y;
						}
					}
				}

				foreach (var interZ in tendonIntersectionsZ)
				{
					List<TendonGeometryOperation.CssInfo> cssI = null;
					TendonGeometryOperation.GetCrossSection(interZ.Xbeam, minimized, designMember.Members.OfType<IMember1D>().ToList(), ref cssI);

					if (cssI != null && cssI.Count > 0)
					{
						var cssIn = cssI.First();
						if (cssIn != null)
						{
							// The Z plane uses the top and bottom bounds, the Z eccentricity and
							// the height factor.
							interZ.YfromMin = scaleXZ.Transform(new Point(0, cssIn.Css.Bounds.Top + cssIn.Ecc.DirectionZ - interZ.Yaxis)).Y;
							interZ.YfromMax = scaleXZ.Transform(new Point(0, cssIn.Css.Bounds.Bottom + cssIn.Ecc.DirectionZ - interZ.Yaxis)).Y;
						}
					}
				}	
									
				if (tendonIntersectionsY != null && tendonIntersectionsY.Count > 0)
				{
					this.SpacerYTable = true;

					// Defaults to the reference-axis label; the two distance types switch it to
					// the min or max label with the plane letter appended.
					string levelFrom = Properties.Resources.LevelGridRefAxis;
					if (gridSettingY.DistanceType == VerticalDistanceFrom.BottomOrMin)
					{
						levelFrom = Properties.Resources.LevelGridMin + " Y";
					}
					else if (gridSettingY.DistanceType == VerticalDistanceFrom.TopOrMax)
					{
						levelFrom = Properties.Resources.LevelGridMax + " Y";
					}

					TendonGridYZPointsVM viewModelY = new TendonGridYZPointsVM() { Plane = "Y", LevelFrom = levelFrom, Levels = tendonLevelsY, Intersections = tendonIntersectionsY };

					var tableLevelsY = new HtmlTendonGridYZLevels(viewModelY, base.Resources).Table();
					if (tableLevelsY != null)
					{
						base.AddTable(tableLevelsY, string.Format(Properties.Resources.TendonCoordinartesInSpacer, "Y"));
					}

					var tableIntersectionY = new HtmlTendonGridYZIntersections(viewModelY, base.Resources).Table();
					if (tableIntersectionY != null)
					{
						base.AddTable(tableIntersectionY);
					}
				}

				if (tendonIntersectionsZ != null && tendonIntersectionsZ.Count > 0)
				{
					this.SpacerZTable = true;

					string levelFrom = Properties.Resources.LevelGridRefAxis;
					if (gridSettingZ.DistanceType == VerticalDistanceFrom.BottomOrMin)
					{
						levelFrom = Properties.Resources.LevelGridMin + " Z";
					}
					else if (gridSettingZ.DistanceType == VerticalDistanceFrom.TopOrMax)
					{
						levelFrom = Properties.Resources.LevelGridMax + " Z";
					}

					TendonGridYZPointsVM viewModelZ = new TendonGridYZPointsVM() { Plane = "Z", LevelFrom = levelFrom, Levels = tendonLevelsZ, Intersections = tendonIntersectionsZ };

					var tableLevelsZ = new HtmlTendonGridYZLevels(viewModelZ, base.Resources).Table();
					if (tableLevelsZ != null)
					{
						base.AddTable(tableLevelsZ, string.Format(Properties.Resources.TendonCoordinartesInSpacer, "Z"));
					}

					var tableIntersectionZ = new HtmlTendonGridYZIntersections(viewModelZ, base.Resources).Table();
					if (tableIntersectionZ != null)
					{
						base.AddTable(tableIntersectionZ);
					}
				}
			}
		}

		/// <summary>
		/// Gets one tendon's intersections with the grid in the given projection and appends one
		/// row per point to gridInters. While gridLevels is still empty, it also appends one row
		/// listing all levels. Returns false, leaving addIntersection false, when no points or no
		/// levels are found.
		/// </summary>
		private bool SetItemSourceTendon(ITendon tendon, CI.Geometry2D.Projection2D plane, TendonDimLineGridYZSetting setup, IList<TendonGridYZLine> gridInters, IList<TendonGridYZData> gridLevels, out bool addIntersection)
		{
			IDictionary<double, IList<CI.GiCL2D.Line2D>> levels = null;
			addIntersection = false;
			IList<Point> tendonIntersections = TendonOperation.GetTendonIntersectionGridYZ(tendon, this.designMember, plane, setup, out levels);

			if (tendonIntersections == null || levels == null || levels.Count < 1)
				return false;

			addIntersection = tendonIntersections.Count > 0;

			// Only the first tendon with levels writes the level row, so the list holds at most
			// one entry per plane.
			if (gridLevels.Count < 1)
			{
				string levelString = string.Empty;
				CI.Common.UnitConverters.PLConverter converter = new CI.Common.UnitConverters.PLConverter();
				foreach (var levelPair in levels)
				{
					string lvl = ((CI.Common.UnitConverters.StraightConverter)converter).Convert(levelPair.Key, typeof(string), null, CultureInfo.CurrentUICulture) as string;
					// Joins the converted level values with ", ", so two levels give "a, b".
					levelString += levelString.Equals(string.Empty) ? lvl : ", " + lvl;
				}

				gridLevels.Add(new TendonGridYZData() { Level = levelString });
			}

			string name = tendon.Name;
			// Points are sorted along the beam, and only the first row carries the tendon name, so
			// the name appears once per tendon block.
			foreach (Point point in tendonIntersections.OrderBy(p => p.X))
			{
				gridInters.Add(new TendonGridYZLine() { TendonName = name, Xbeam = point.X, Yaxis = point.Y });
				name = string.Empty;
			}
			return true;
		}
	}
}
