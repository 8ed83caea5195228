/*
 * Converts the reinforcement bars of selected Tekla beams into IOM rebar objects, with
 * coordinates, diameters, bend radii and hook sizes scaled from millimetres to metres.
 * GetSelectedRebarAndBeams splits a selection into beams and reinforcements. ImportRebarFromBeam
 * then walks each beam's children and sends single rebars and rebar groups through a shared
 * geometry path. That path pairs each bar's geometry without hooks with its geometry with hooks,
 * builds the polyline from the first and takes hook directions from the end points of the second.
 * Materials are looked up in the Tekla material catalog and cached in dictMaterial by name. Group
 * bars are classified using RebarItemCatalog, which InitializeRebarItemCatalog must fill first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GALVENO;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.Plugin;
using Point = Tekla.Structures.Geometry3d.Point;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Vector = Tekla.Structures.Geometry3d.Vector;
using PrideZa.LinkTools;
using PrideZa.TeklaShared;
using CountryCode = SyneLin.OpenModel.CountryCode;



namespace PrideZa.TeklaShared.TeklaToIOM
{
	public partial class TeklaToIOM
	{
		#region Rebar Catalog
		/// <summary>
		/// Stays null until InitializeRebarItemCatalog runs, and also stays null when the catalog
		/// has no connection or no items; GetRebarItemFromCatalog then returns null and group bars
		/// are classified by geometry only.
		/// </summary>
		List<RebarItem> RebarItemCatalog;






		internal const double CssUnitScale = 1e-3;              // Tekla uses mm, IOM uses meters
		internal const double CoordCheckPrecision = 1e-3;      // in mm, Tekla


		// Dictionary keys for accessing elements of dictionary profileValuesSteel
		private static readonly string WidthKey = "B";
		private static readonly string HeightKey = "H";
		private static readonly string FlangeThicknessKey = "FT";
		private static readonly string FlangeThicknessKey1 = "FT1";
		private static readonly string FlangeThicknessKey2 = "FT2";
		private static readonly string WebThicknessKey = "WT";
		private static readonly string WebRadiusKey = "R1";
		private static readonly string FlangeRadiusKey = "R2";
		private static readonly string TubeDiameterKey = "OD";
		private static readonly string PltThicknessKey = "T";
		private static readonly string PlateThicknessKey = "T";
		private static readonly string RoundingRadiusKey = "RR";
		private static readonly string EdgeFoldKey = "EF";
		private static readonly string BoltGradeKey = "BG";
		private static readonly string BoltDiameterKey = "BSD";
		private static readonly string BoltAssemblyNameKey = "BAN";

		private static readonly ArrayList Prof_I_ParamNames = new ArrayList { "I_profile", "IC_profile", "polI_profile" };
		private static readonly ArrayList PltThickness_ParamNames = new ArrayList { "plt_thickness" };
		private static readonly ArrayList BoltParamStringNames = new ArrayList { "BOLT_STANDARD", "BOLT_GRADE", "BOLT_TYPE", "BOLT_SHAPE" };
		private static readonly ArrayList BoltParamDoubleNames = new ArrayList { "BOLT_SIZE" };
		/// <summary>
		/// The key joins the Tekla object id and the bar's position in its list with a dash, e.g.
		/// id 1234 and index 2 give "1234-2", so each bar of one group maps to its own IOM id.
		/// </summary>
		public int GetTableReinforcement(int id, int index)
		{
			return TableReinforcement.MapId(id.ToString() + "-" + index.ToString());
		}

		// Tekla is left handed CS, AxisZ is invert to used CS
		private static readonly CoordinateSystem TeklaGCS = new CoordinateSystem(new Point(0, 0, 0), new Vector(1, 0, 0), new Vector(0, -1, 0));


		public CountryCode CountryCode;

		private const double limits = 1e-3;

		public ConversionIdTable ConversionPointIdTable;
		public ConversionIdTable ConversionSelectionIdTable;
		public ConversionIdTable ConversionMemberIdTable;

		/// <summary>
		/// Custom .NET format with up to eight optional decimals: 0.5 gives "0.5" and 1.0 gives
		/// "1", with no trailing zeros.
		/// </summary>
		internal const string numberFormat = "0.########";


		/// <summary>
		/// Used for diameters, bend radii and hook lengths and radii, e.g. a 16 mm diameter becomes
		/// 0.016.
		/// </summary>
		private double ConvertDoubleValueTeklaToIOM(double val1)
		{
			double val2 = val1 * 0.001;	// from mm to m
			return val2;
		}

		/// <summary>
		/// The test only holds for unit vectors, because only then is the dot product the cosine of
		/// the angle. Opposite directions also count: (1,0,0) and (-1,0,0) give a dot of -1, so 1 -
		/// |-1| = 0 and the result is true.
		/// </summary>
		private static bool IsVectorsParallel(Vector vec1, Vector vec2)
		{
			double dotProd = Vector.Dot(vec1, vec2);
			return Extension.IsZero(Math.Abs(1 - Math.Abs(dotProd)), 1e-6);
		}

		public void InitializeRebarItemCatalog()
		{
			RebarItemCatalog = ImportRebarItemCatalog();
		}

		/// <summary>
		/// Returns null, not an empty list, when the catalog is not connected or holds no rebar
		/// items. Among items that share grade, size and usage, only the first one enumerated is
		/// kept.
		/// </summary>
		public static List<RebarItem> ImportRebarItemCatalog()
		{
			List<RebarItem> refRebarItemCatalog = null;
			CatalogHandler catalogHandler = new CatalogHandler();
			if (catalogHandler.GetConnectionStatus())
			{
				RebarItemEnumerator rebarItemEnum = catalogHandler.GetRebarItems();
				if (rebarItemEnum.GetSize() > 0)
				{
					refRebarItemCatalog = new List<RebarItem>();					
					while (rebarItemEnum.MoveNext())
					{
						var rebarItem = rebarItemEnum.Current;
						// Contains only catches an item already in the list; the loop below also
						// drops a different item whose grade, size and usage all match one already
						// kept.
						if (!refRebarItemCatalog.Contains(rebarItem))
						{
							// check by grade size usage
							bool containItem = false;
							for (int i = 0; i < refRebarItemCatalog.Count; i++)
							{
								if (String.Equals(refRebarItemCatalog[i].Grade, rebarItem.Grade) && 
									String.Equals(refRebarItemCatalog[i].Size, rebarItem.Size) && 
									refRebarItemCatalog[i].Usage == rebarItem.Usage)
								{
									containItem = true;
									break;
								}
							}
							if (!containItem)
							{
								refRebarItemCatalog.Add(rebarItem);
							}
						}
					}
				}
			}
			return refRebarItemCatalog;
		}
		/// <summary>
		/// Returns null when the catalog was never loaded and an empty list when nothing matches.
		/// Usage is not compared, so one grade and size can return several items, e.g. one for main
		/// bars and one for stirrups. The string comparison is exact and case-sensitive.
		/// </summary>
		public List<RebarItem> GetRebarItemFromCatalog(string grade, string size)
		{
			List<RebarItem> rebarItemCatalog = new List<RebarItem>();
			if (RebarItemCatalog == null)
			{
				return null; 
			}

			foreach (var rebarItem in RebarItemCatalog)
			{
				if (String.Equals(rebarItem.Grade, grade) && String.Equals(rebarItem.Size, size))
				{
					if (!rebarItemCatalog.Contains(rebarItem))
					{
						rebarItemCatalog.Add(rebarItem);
					}
				} 
			}
			return rebarItemCatalog;
		}
		/// <summary>
		/// Only the exact usage strings "main" and "tie/stirrup" are mapped; any other text,
		/// including a different letter case, gives Other.
		/// </summary>
		public static RebarGeneralType GetRebarItemFromCatalogType(RebarItem rebarItem)
		{				
			RebarGeneralType rebarType = RebarGeneralType.Other;
			if (string.Equals(rebarItem.Usage, "main"))
			{
				rebarType = RebarGeneralType.MainReinforcement; 
			}
			else if (string.Equals(rebarItem.Usage, "tie/stirrup"))
			{
				rebarType = RebarGeneralType.Stirrup;
			}
			return rebarType;
		}
		/// <summary>
		/// Reinforcement is the Tekla base class of both SingleRebar and RebarGroup, so
		/// ImportRebarFromBeam can pass either through this overload.
		/// </summary>
		public static MaterialItem GetRebarMaterialItem(Reinforcement rebar)
		{
			if (rebar == null)
			{
				return null;
			}
			return GetRebarMaterialItem(rebar.Grade);
		}

		/// <summary>
		/// Opens a new catalog handler on each call and scans the materials in order, returning the
		/// first whose name equals the grade exactly. It returns null for a blank grade, for no
		/// connection, or when no name matches.
		/// </summary>
		public static MaterialItem GetRebarMaterialItem(string grade)
		{
			if (string.IsNullOrWhiteSpace(grade))
			{
				return null;
			}
			MaterialItem materialItem = null;

			CatalogHandler catalogHandler = new CatalogHandler();
			if (catalogHandler.GetConnectionStatus())
			{
				MaterialItemEnumerator materialEnum = catalogHandler.GetMaterialItems();
				if (materialEnum.GetSize() > 0)
				{
					while (materialEnum.MoveNext())
					{
						var matItem = materialEnum.Current;
						if (String.Equals(matItem.MaterialName, grade))
						{
							materialItem = matItem;
							break;
						}
					}
				}
			}
			return materialItem;
		}

		/// <summary>
		/// Looks in three places in order: the dictMaterial cache, then a reinforcement material
		/// already in the model with the same name, and only then a new material. Whatever is found
		/// is cached under the name, so later bars of the same grade get the same object. The item
		/// argument is dereferenced, so it must not be null.
		/// </summary>
		public SyneLin.OpenModel.Material.Material GetMaterialReinforcement(SyneLin.OpenModel.OpenModel openStructModel, MaterialItem rebarMaterialItem)
		{
			if (!dictMaterial.TryGetValue(rebarMaterialItem.MaterialName, out var material))
			{
				material = openStructModel.MatReinforcement.Find((SyneLin.OpenModel.Material.MatReinforcement c) => c.Name == rebarMaterialItem.MaterialName);
				if (material == null)
				{
					material = AddMaterialReinforcementToIOM2(openStructModel, rebarMaterialItem);
				}
				dictMaterial.Add(rebarMaterialItem.MaterialName, material);
			}
			return material;
		}

		/// <summary>
		/// Same three-step lookup, keyed by a bare name. ImportRebarFromBeam calls it with the
		/// bar's grade when no catalog material item was found.
		/// </summary>
		public SyneLin.OpenModel.Material.Material GetMaterialReinforcement(SyneLin.OpenModel.OpenModel openStructModel, string materialName)
		{
			if (!dictMaterial.TryGetValue(materialName, out var material))
			{
				material = openStructModel.MatReinforcement.Find((SyneLin.OpenModel.Material.MatReinforcement c) => c.Name == materialName);
				if (material == null)
				{
					material = AddMaterialReinforcementToIOM2(openStructModel, materialName);
				}
				dictMaterial.Add(materialName, material);
			}
			return material;
		}

		/// <summary>
		/// Only the catalog material's name is passed on, as the MaterialString of the new
		/// material.
		/// </summary>
		private SyneLin.OpenModel.Material.Material AddMaterialReinforcementToIOM2(SyneLin.OpenModel.OpenModel openStructModel, MaterialItem rebarMaterialItem)
		{
			string name = rebarMaterialItem.MaterialName;
			Material rebarMaterial = new Material
			{
				MaterialString = name
			};
			_ = rebarMaterialItem.Type;

			return AddRebarMaterialToIOM(openStructModel, rebarMaterial);
		}

		private SyneLin.OpenModel.Material.Material AddMaterialReinforcementToIOM2(SyneLin.OpenModel.OpenModel openStructModel, string materialName)
		{
			Material rebarMaterial = new Material
			{
				MaterialString = materialName
			};

			return AddRebarMaterialToIOM(openStructModel, rebarMaterial);
		}


		#endregion

		#region Rebar
		/// <summary>
		/// Objects that are neither beams nor reinforcements are skipped. The enumerator is
		/// consumed, so callers cannot walk it again afterwards. A null selection returns null, not
		/// a pair of empty lists.
		/// </summary>
		public Tuple<List<Beam>, List<global::Tekla.Structures.Model.Reinforcement>> GetSelectedRebarAndBeams(ModelObjectEnumerator selectedObjects)
		{
			if (selectedObjects == null)
			{
				return null;
			}

			List<Beam> elementBeam = new List<Beam>();
			List<global::Tekla.Structures.Model.Reinforcement> elementRebar = new List<global::Tekla.Structures.Model.Reinforcement>();
			while (selectedObjects.MoveNext())
			{
				if (selectedObjects.Current is Beam)
				{
					elementBeam.Add(selectedObjects.Current as Beam);
				}
				else if (selectedObjects.Current is global::Tekla.Structures.Model.Reinforcement)
				{
					elementRebar.Add(selectedObjects.Current as global::Tekla.Structures.Model.Reinforcement);
				}
			}

			return new Tuple<List<Beam>, List<global::Tekla.Structures.Model.Reinforcement>>(elementBeam, elementRebar);
		}

		/// <summary>
		/// Returns an empty list for a null beam. Each child of the beam that is a single rebar or
		/// a rebar group becomes one or more RebarGeneral items. Every other child type is recorded
		/// once by full name in strLogNameTypes, with bWriteLog set.
		/// </summary>
		public List<RebarGeneral> ImportRebarFromBeam(SyneLin.OpenModel.OpenModel openStructModel, Beam beam1)
		{
			List<RebarGeneral> rebarGeneralList = new List<RebarGeneral>();
			if (beam1 == null)
			{
				return rebarGeneralList;
			}

			ModelObjectEnumerator rebarEnumerator = beam1.GetChildren();
			bool bWriteLog = false;
			string strLogNameTypes = string.Empty;
			List<Type> logTypes = new List<Type>();
			while (rebarEnumerator.MoveNext())
			{
				// Used with each bar's index as the id key, so all bars from one Tekla object
				// share this prefix.
				int CBId = rebarEnumerator.Current.Identifier.ID;
				List<RebarGeneral> rebarGeneralItems = null;

				SingleRebar singleRebar = rebarEnumerator.Current as SingleRebar;
				if (singleRebar != null)
				{
					rebarGeneralItems = ImportRebarFromSingleRebar(singleRebar);
				}
				else
				{
					RebarGroup rebarGroup = rebarEnumerator.Current as RebarGroup;
					if (rebarGroup != null)
					{
						rebarGeneralItems = ImportRebarFromRebarGroup(rebarGroup);
						// Only group bars get a GroupId; bars from a single rebar keep the
						// default.
						for (int m = 0; m < rebarGeneralItems.Count; m++)
						{
							rebarGeneralItems[m].GroupId = rebarGroup.Identifier.ID;
						}
					}
					else
					{
						bWriteLog = true;
						if (!logTypes.Contains(rebarEnumerator.Current.GetType()))
						{
							strLogNameTypes += Environment.NewLine + rebarEnumerator.Current.GetType().FullName;
							logTypes.Add(rebarEnumerator.Current.GetType());
						}
					}
				}

				if (rebarGeneralItems != null)
				{
					SyneLin.OpenModel.Material.Material partMaterial = null;

					// A material is resolved only when bars were produced. The catalog material
					// item is tried first; if that yields nothing, the bar's grade is used as the
					// material name.
					MaterialItem rebarMatItem = GetRebarMaterialItem(rebarEnumerator.Current as Reinforcement);
					if (rebarMatItem != null)
					{
						partMaterial = GetMaterialReinforcement(
							openStructModel,
							rebarMatItem);
					}
					if (partMaterial == null)
					{
						partMaterial = GetMaterialReinforcement(
							openStructModel,
							(rebarEnumerator.Current as Reinforcement).Grade);
					}

					// Each bar gets the shared material and an id from the owner id and its index,
					// e.g. a group with id 500 holding three bars gives "500-0", "500-1" and
					// "500-2".
					for (int i = 0; i < rebarGeneralItems.Count; i++)
					{
						rebarGeneralItems[i].Material = new SyneLin.OpenModel.ReferenceElement(partMaterial);
						rebarGeneralItems[i].Id = GetTableReinforcement(CBId, i);
					}
					rebarGeneralList.AddRange(rebarGeneralItems);
				}
			}
			return rebarGeneralList;
		}

		/// <summary>
		/// Every bar from a single rebar is marked as main reinforcement, with no catalog or
		/// geometry check.
		/// </summary>
		private List<RebarGeneral> ImportRebarFromSingleRebar(SingleRebar reinf)
		{
			List<RebarGeneral> rebarGeneralList = new List<RebarGeneral>();
			if (reinf == null)
			{
				return rebarGeneralList;
			}

			ArrayList rebarGeometryWithHooks = reinf.GetRebarGeometries(true);
			ArrayList rebarGeometryWithOutHooks = reinf.GetRebarGeometries(false);

			RebarHookData StartHookTekla = reinf.StartHook;
			RebarHookData EndHookTekla = reinf.EndHook;
			List<RebarGeneral> rebarItems = ImportRebarFromRebarGeometry(rebarGeometryWithOutHooks, rebarGeometryWithHooks, StartHookTekla, EndHookTekla);
			if (rebarItems == null)
			{
				return rebarGeneralList;
			}

			CoordinateSystem rebarCoordSys = reinf.GetCoordinateSystem();			
			// AxisY × AxisX is the opposite of AxisX × AxisY: for X = (1,0,0) and Y = (0,1,0) the
			// normal is (0,0,-1).
			Vector planeNormal = rebarCoordSys.AxisY.Cross(rebarCoordSys.AxisX).GetNormal();
			for (int i = 0; i < rebarItems.Count; i++)
			{
				var rebarItem = rebarItems[i];
				if (rebarItem != null)
				{
					Vector3D normalDir = new Vector3D();
					normalDir.X = planeNormal.X;
					normalDir.Y = planeNormal.Y;
					normalDir.Z = planeNormal.Z;
					rebarItem.PlaneNormal = normalDir;
					rebarItem.RebarType = RebarGeneralType.MainReinforcement;
				}
			}
			rebarGeneralList.AddRange(rebarItems);
			return rebarGeneralList;
		}

		/// <summary>
		/// Bars in a group share one plane normal and one type. The type comes from the catalog
		/// only when exactly one item matches the grade and size and its usage maps to main or
		/// stirrup. Otherwise a bar whose plane normal is parallel to the parent's X axis becomes a
		/// stirrup, and any other bar stays Other.
		/// </summary>
		private List<RebarGeneral> ImportRebarFromRebarGroup(RebarGroup reinf)
		{
			List<RebarGeneral> rebarGeneralList = new List<RebarGeneral>();
			if (reinf == null)
			{
				return rebarGeneralList;
			}

			ArrayList rebarGeometryWithHooks = reinf.GetRebarGeometries(true);
			ArrayList rebarGeometryWithOutHooks = reinf.GetRebarGeometries(false);

			RebarHookData StartHookTekla = reinf.StartHook;
			RebarHookData EndHookTekla = reinf.EndHook;
			List<RebarGeneral> rebarItems = ImportRebarFromRebarGeometry(
				rebarGeometryWithOutHooks,
				rebarGeometryWithHooks,
				StartHookTekla,
				EndHookTekla
				);
			if (rebarItems == null)
			{
				return rebarGeneralList;
			}

			CoordinateSystem rebarCoordSys = reinf.GetCoordinateSystem();			
			Vector planeNormal = rebarCoordSys.AxisY.Cross(rebarCoordSys.AxisX).GetNormal();
		
			// get RebarItem
			RebarGeneralType rebarType = RebarGeneralType.Other;
			List<RebarItem> rebarItemList = GetRebarItemFromCatalog(reinf.Grade, reinf.Size);		// material name is unique
			if (rebarItemList != null && rebarItemList.Count == 1)
			{
				RebarGeneralType t = GetRebarItemFromCatalogType(rebarItemList[0]);
				if (t!=RebarGeneralType.Other)
				{
					rebarType = t; 
				}
			}
			if (rebarType == RebarGeneralType.Other)
			{
				// For a beam running along X, a stirrup in the YZ plane has a normal of ±X and
				// passes the test. A longitudinal bar lying in the XZ plane has a normal of ±Y and
				// stays Other.
				Vector ParaBarDirection = reinf.Father.GetCoordinateSystem().AxisX;
				ParaBarDirection.Normalize();

				// if parent CS and planeNormal are parallel
				if (IsVectorsParallel(ParaBarDirection, planeNormal))
				{
					rebarType = RebarGeneralType.Stirrup;
				}
			}
			// update rebars
			for (int i = 0; i < rebarItems.Count; i++)
			{
				var rebarItem = rebarItems[i];
				if (rebarItem != null)
				{
					rebarItem.PlaneNormal = new Vector3D()
					{
						X = planeNormal.X,
						Y = planeNormal.Y,
						Z = planeNormal.Z
					};
					rebarItem.RebarType = rebarType;
				}
			}
			rebarGeneralList.AddRange(rebarItems);
			return rebarGeneralList;
		}

		/// <summary>
		/// The two lists are paired by index, so they must be the same length; otherwise an
		/// ArgumentOutOfRangeException is thrown. Each geometry entry gives one bar, e.g. a group
		/// of five bars gives five items. A null entry without hooks skips that bar. A null entry
		/// with hooks leaves the direction points null, so the bar is built without hooks.
		/// </summary>
		private List<RebarGeneral> ImportRebarFromRebarGeometry(
			ArrayList rebarGeometryWithOutHooks,
			ArrayList rebarGeometryWithHooks,
			RebarHookData startHookTekla,
			RebarHookData endHookTekla)
		{
			List<RebarGeneral> rebarGeneralList = new List<RebarGeneral>();
			if (rebarGeometryWithOutHooks == null)
			{
				return rebarGeneralList;
			}
			if (rebarGeometryWithHooks== null)
			{
				return rebarGeneralList;
			}
			// should be the same number, rebar withouthooks and rebar withhooks
			if (rebarGeometryWithOutHooks.Count != rebarGeometryWithHooks.Count)
			{
				throw new ArgumentOutOfRangeException();
			}
			for (int RebarGeoI = 0; RebarGeoI < rebarGeometryWithHooks.Count; RebarGeoI++)
			{
				RebarGeometry rebarGeometryForEalHaveHooks = rebarGeometryWithHooks[RebarGeoI] as RebarGeometry;
				RebarGeometry rebarGeometryForEalOutWithoutHooks = rebarGeometryWithOutHooks[RebarGeoI] as RebarGeometry;
				Point startHookPointForDirection = null;
				Point endHookPointForDirection = null;
				if (rebarGeometryForEalHaveHooks != null)
				{
					CalcHookDirectionPoint(rebarGeometryForEalHaveHooks, startHookTekla, endHookTekla, ref startHookPointForDirection, ref endHookPointForDirection);
				}
				if (rebarGeometryForEalOutWithoutHooks != null)
				{
					List<RebarGeneral> rebarItems = ImportRebarFromRebarGeometry(
						rebarGeometryForEalOutWithoutHooks,
						startHookTekla, startHookPointForDirection,
						endHookTekla, endHookPointForDirection);
					rebarGeneralList.AddRange(rebarItems);		// example bars in rebarGroup are in separte rebarEalItem, and one reinfSet
				}
			}
			return rebarGeneralList;
		}

		/// <summary>
		/// Builds one bar. The start vertex comes from the first point and each later point adds a
		/// straight segment. Bend radii are read in order from BendingRadiuses; the starting index
		/// depends on whether a start hook exists. Hooks are added only when they exist and a
		/// direction point was found.
		/// </summary>
		private List<RebarGeneral> ImportRebarFromRebarGeometry(RebarGeometry rebarGeometryWithOutHooks,
			RebarHookData startHookTekla, Point startHookPointForDirection,
			RebarHookData endHookTekla, Point endHookPointForDirection)
		{
			List<RebarGeneral> rebarGeneralList = new List<RebarGeneral>();
			if (rebarGeometryWithOutHooks == null)
			{
				return rebarGeneralList;
			}
			ArrayList arrBendingRadiuses = rebarGeometryWithOutHooks.BendingRadiuses;
			int bendingRadI = 0;

			double Diameter = ConvertDoubleValueTeklaToIOM(rebarGeometryWithOutHooks.Diameter);
			ArrayList rebarPointsAll = rebarGeometryWithOutHooks.Shape.Points;
			if (rebarPointsAll == null)
			{
				return rebarGeneralList;
			}

			// points of rebar polygon Mesh
			int numRebarPointsAll = rebarPointsAll.Count;
			// A bar needs at least two points to form a segment; with fewer it is dropped.
			if (numRebarPointsAll <= 1)
			{
				return rebarGeneralList;
			}

			bool bStartHook = IsHookExist(startHookTekla);
			bool bEndHook = IsHookExist(endHookTekla);
			int indexFirstPoint = 0;
			int indexSecPoint = 1;
			int indexBeforeEndPoint = numRebarPointsAll - 1;
			Point firstPoint = null;

			indexFirstPoint = 0;
			indexSecPoint = 1;
			firstPoint = rebarPointsAll[indexFirstPoint] as Point;
			indexBeforeEndPoint = numRebarPointsAll - 1;

			RebarGeneral rebarItem = new RebarGeneral();
			rebarItem.Diameter = Diameter;
			rebarItem.Material = null;

			RebarPolyLine3D rebarWithOutHook = new RebarPolyLine3D();
			SyneLin.OpenModel.Model.RebarShape rebarShape = new SyneLin.OpenModel.Model.RebarShape();
			// Trace with four points and radii [r0, r1, r2, r3]. With a start hook the vertices
			// get r0, r1, r2 and none. Without one they get r1, r2, r3 and none.
			if (bStartHook)
			{
				bendingRadI = indexFirstPoint;
			}
			else
			{
				bendingRadI = indexSecPoint;
			}
			RebarPoint3D startPoint = null;
			startPoint = this.CreateVertex(arrBendingRadiuses, ref bendingRadI, firstPoint);
			rebarWithOutHook.StartPoint = startPoint;
			// A null point adds no segment, so the segment count can be lower than the point count
			// minus one.
			for (int j = indexSecPoint; j <= indexBeforeEndPoint; j++)
			{
				Point polygonMeshPoint;
				polygonMeshPoint = rebarPointsAll[j] as Point;
				if (polygonMeshPoint != null)
				{
					RebarSegment3DLine rebarSegmentLR = new RebarSegment3DLine();
					// The last vertex is created without a bend radius.
					if (j == indexBeforeEndPoint)
					{
						rebarSegmentLR.EndPoint = this.CreateVertex(polygonMeshPoint);
					}
					else
					{
						rebarSegmentLR.EndPoint = this.CreateVertex(arrBendingRadiuses, ref bendingRadI, polygonMeshPoint);
					}
					rebarWithOutHook.Segments.Add(rebarSegmentLR);
				}
			}
			rebarShape.SourceGeometry = rebarWithOutHook;
		
			if (bStartHook && startHookPointForDirection != null)
			{
				RebarHookBend rebarShape_StartRebarHook = new RebarHookBend();
				// 3pts for startHook direction
				Point p0 = rebarPointsAll[1] as Point;
				Point p1 = rebarPointsAll[0] as Point;
				Point pStartOffset = startHookPointForDirection;
				CoordSystemByVector planeRefStart = CalculateHookPosition3Pts(p0, p1, pStartOffset);

				rebarShape_StartRebarHook.AxisY = planeRefStart.VecY;
				rebarShape_StartRebarHook.Length = ConvertDoubleValueTeklaToIOM(startHookTekla.Length);
				// The angle is copied as Tekla gives it; only the length and radius are scaled to
				// metres.
				rebarShape_StartRebarHook.Angle = startHookTekla.Angle;
				rebarShape_StartRebarHook.Radius = ConvertDoubleValueTeklaToIOM(startHookTekla.Radius);
				rebarShape.StartHook = rebarShape_StartRebarHook;
			}
			if (bEndHook && endHookPointForDirection != null)
			{
				RebarHookBend rebarShape_EndRebarHook = new RebarHookBend();
				// 3pts for endHook direction
				Point p0 = rebarPointsAll[rebarPointsAll.Count - 2] as Point;
				Point p1 = rebarPointsAll[rebarPointsAll.Count - 1] as Point;
				Point pEndOffset = endHookPointForDirection;
				CoordSystemByVector planeRefEnd = CalculateHookPosition3Pts(p0, p1, pEndOffset);

				rebarShape_EndRebarHook.AxisY = planeRefEnd.VecY;
				rebarShape_EndRebarHook.Length = ConvertDoubleValueTeklaToIOM(endHookTekla.Length);
				rebarShape_EndRebarHook.Angle = endHookTekla.Angle;
				rebarShape_EndRebarHook.Radius = ConvertDoubleValueTeklaToIOM(endHookTekla.Radius);
				rebarShape.EndHook = rebarShape_EndRebarHook;
			}
			rebarItem.RebarShape = new SyneLin.OpenModel.ReferenceElement(rebarShape);
			rebarGeneralList.Add(rebarItem);	// example bars in rebarGroup are in separte rebarEalItem, and one reinfSet			
			return rebarGeneralList;
		}

		/// <summary>
		/// Scales millimetres to metres, e.g. (1500, 0, 250) becomes (1.5, 0, 0.25). BendRadius is
		/// not set here.
		/// </summary>
		private RebarPoint3D CreateVertex(Point point)
		{
			RebarPoint3D rp = new RebarPoint3D()
			{
				X = point.X * 0.001,
				Y = point.Y * 0.001,
				Z = point.Z * 0.001
			};

			return rp;
		}

		/// <summary>
		/// Reads the radius at the current index, or 0 if the index is past the end. It then
		/// advances the index but never beyond the last radius, so a short list repeats its last
		/// value. For example, [r0, r1] read from index 1 gives r1 to every later call. An empty
		/// list gives 0 everywhere.
		/// </summary>
		private RebarPoint3D CreateVertex(ArrayList bendingRadiuses, ref int bendingRadI, Point point)
		{
			double bendingRad = 0;
			RebarPoint3D rp;
			if (bendingRadI < bendingRadiuses.Count)
			{
				bendingRad = (double)bendingRadiuses[bendingRadI];
			}
			if (bendingRadI < bendingRadiuses.Count-1)
			{
				bendingRadI = bendingRadI+1;
			}

			rp = CreateVertex(point);
			rp.BendRadius = ConvertDoubleValueTeklaToIOM(bendingRad);
			return rp;
		}

		/// <summary>
		/// A hook counts only if it is present, its shape is not NO_HOOK, and both its length and
		/// angle are nonzero by IsZero.
		/// </summary>
		static private bool IsHookExist(RebarHookData hookTekla)
		{
			if (hookTekla == null)
			{
				return false;
			}
			if (hookTekla.Shape == RebarHookData.RebarHookShapeEnum.NO_HOOK)
			{
				return false;
			}
			if (hookTekla.Length.IsZero())
			{
				return false;
			}
			if (hookTekla.Angle.IsZero())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Both outputs are reset first, so any early return leaves them null. The bar needs two
		/// points plus one for each existing hook, e.g. four points when both hooks exist. The hook
		/// tips are the first and last points of the geometry with hooks. They are copied, so the
		/// caller's Points are separate from the geometry's.
		/// </summary>
		static private void CalcHookDirectionPoint(RebarGeometry rebarGeometryWithHooks,
			RebarHookData startHookTekla, RebarHookData endHookTekla,
			ref Point startHookPointForDirection, ref Point endHookPointForDirection)
		{
			startHookPointForDirection = null;
			endHookPointForDirection = null;
			ArrayList rebarPointsAll = rebarGeometryWithHooks.Shape.Points;
			if (rebarPointsAll == null)
			{
				return;
			}
			int numRebarPointsAll = rebarPointsAll.Count;
			if (numRebarPointsAll <= 1)
			{
				return;
			}
			bool bStartHook = IsHookExist(startHookTekla);
			bool bEndHook = IsHookExist(endHookTekla);
			int offset = 2;
			if (bStartHook)
			{
				offset += 1;
			}
			if (bEndHook)
			{
				offset += 1;
			}
			if (numRebarPointsAll < offset)
			{
				return;
			}
			if (bStartHook == true)
			{
				Point startHookPoint = rebarPointsAll[0] as Point;
				if (startHookPoint != null)
				{
					startHookPointForDirection = new Point(startHookPoint.X, startHookPoint.Y, startHookPoint.Z);
				}
			}
			if (bEndHook)
			{
				Point endHookPoint;
				endHookPoint = rebarPointsAll[rebarPointsAll.Count - 1] as Point;
				if (endHookPoint != null)
				{
					endHookPointForDirection = new Point(endHookPoint.X, endHookPoint.Y, endHookPoint.Z);
				}
			}
		}

		/// <summary>
		/// VecX is Pt2 - Pt1, VecZ is VecX × (Pt3 - Pt1), and VecY is VecZ × VecX, which gives the
		/// direction in the plane of the three points that is perpendicular to VecX and faces Pt3.
		/// Example: Pt1 (0,0,0), Pt2 (1,0,0) and Pt3 (1,1,0) give VecX (1,0,0), VecZ (0,0,1) and
		/// VecY (0,1,0). Collinear points make VecZ and VecY zero vectors.
		/// </summary>
		static private CoordSystemByVector CalculateHookPosition3Pts(Point Pt1, Point Pt2, Point Pt3)
		{
			CoordSystemByVector rebarPlanceRefs = new CoordSystemByVector();
			// AxisY - REBAR_DIRECTION
			rebarPlanceRefs.VecX = new Vector3D();
			rebarPlanceRefs.VecX.X = 1;
			// AxisXdeter = REBAR_HOOK_BEND_DIRECTION
			rebarPlanceRefs.VecY = new Vector3D();
			rebarPlanceRefs.VecY.Y = 1;
			// AxisZdeter = PlaneRefPoint
			rebarPlanceRefs.VecZ = new Vector3D();
			rebarPlanceRefs.VecZ.Z = 1;
			// If any point is missing, the unit X, Y and Z axes set above are returned unchanged.
			if (Pt1 == null || Pt2 == null || Pt3 == null)
			{
				return rebarPlanceRefs;
			}
			rebarPlanceRefs.VecX.X = Pt2.X - Pt1.X;
			rebarPlanceRefs.VecX.Y = Pt2.Y - Pt1.Y;
			rebarPlanceRefs.VecX.Z = Pt2.Z - Pt1.Z;
			Vector3D vecX2 = new Vector3D();
			vecX2.X = Pt3.X - Pt1.X;
			vecX2.Y = Pt3.Y - Pt1.Y;
			vecX2.Z = Pt3.Z - Pt1.Z;
			rebarPlanceRefs.VecZ.X = (rebarPlanceRefs.VecX.Y * vecX2.Z - rebarPlanceRefs.VecX.Z * vecX2.Y);
			rebarPlanceRefs.VecZ.Y = (rebarPlanceRefs.VecX.Z * vecX2.X - rebarPlanceRefs.VecX.X * vecX2.Z);
			rebarPlanceRefs.VecZ.Z = (rebarPlanceRefs.VecX.X * vecX2.Y - rebarPlanceRefs.VecX.Y * vecX2.X);
			rebarPlanceRefs.VecY.X = (rebarPlanceRefs.VecZ.Y * rebarPlanceRefs.VecX.Z - rebarPlanceRefs.VecZ.Z *
				rebarPlanceRefs.VecX.Y);
			rebarPlanceRefs.VecY.Y = (rebarPlanceRefs.VecZ.Z * rebarPlanceRefs.VecX.X - rebarPlanceRefs.VecZ.X *
				rebarPlanceRefs.VecX.Z);
			rebarPlanceRefs.VecY.Z = (rebarPlanceRefs.VecZ.X * rebarPlanceRefs.VecX.Y - rebarPlanceRefs.VecZ.Y *
				rebarPlanceRefs.VecX.X);
			// normalizes vectors
			VecNorm(rebarPlanceRefs.VecX);
			VecNorm(rebarPlanceRefs.VecY);
			VecNorm(rebarPlanceRefs.VecZ);
			return rebarPlanceRefs;
		}

		/// <summary>
		/// Normalizes the vector in place, e.g. (3,4,0) becomes (0.6,0.8,0). A vector of zero
		/// length is left as it is rather than divided by zero.
		/// </summary>
		private static void VecNorm(Vector3D vec)
		{
			if (vec == null)
			{
				return;
			}
			// Vect_normalize
			double size = 0;
			size = Math.Sqrt(vec.X * vec.X + vec.Y * vec.Y + vec.Z * vec.Z);
			if (!size.IsZero())
			{
				vec.X = vec.X / size;
				vec.Y = vec.Y / size;
				vec.Z = vec.Z / size;
			}
		}	

							
		#endregion
	}
}
