/*
 * Turns the internal forces of a solved structural model into load cases on a substructure and, by
 * a separate entry point, turns those line loads into surface loads on connection plates.
 * GenerateLoadingFromInternalForces gathers the substructure's 1D members and has ReadResults pick
 * the combinations to use and read section forces for each. It makes one load case per
 * combination, then derives loads through CreateLoads for real members, CreateLoads for
 * theoretical members and finally CreateLoadsRelated. The middle pass fills the shared
 * relatedImpulsesLcd dictionary that the last pass consumes, so this order must hold. When a
 * directory is given, it also writes a reduced analysis model and one set of result files per
 * case. GenerateLoads works on an existing loading and uses GenerateSurfaceLoads,
 * GenerateSurfaceLoad and the remapping helpers.
 */
using K2Solver;

using AnalysisModel;

using GALVENO;
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ProjectData;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.AdditionalProperties;

using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionBuilder.AnalyticModelCreator.Structure;
using SyneLin.IdeaProject;
using SyneLin.OpenModel.Result;
using SyneLin.Services.Concrete.ServiceOne;

using PrideZa.Diagnostics;

using StructuralModelTools;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SyneLin.ConnectionBuilder.Substructure
{
	/// <summary>
	/// Every member is static, and the only static field is the logger, so calls share no state
	/// except through the objects passed in.
	/// </summary>
	public static class StructureLoadingBuilder
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("connectionbuilder.substructure.structureloadingbuilder", default(LoggerCreationOptions));

		/// <summary>
		/// Throws when serviceInputParam.AnalysisModel is null. Otherwise it replaces every load
		/// case in structureLoading with new ones built from the read combinations, reusing the old
		/// case ids in order. The model's dangerous combination provider is cleared at the start
		/// and disposed at the end. The ref id counters give line and point loads ids from 1 up,
		/// unique across all three load passes of one call.
		/// </summary>
		public static void GenerateLoadingFromInternalForces(IServiceInputParam serviceInputParam, ISubStructureGeometry geometry, ISubStructureLoading structureLoading, string substructureDir)
		{
			ideaLogger.LogDebug("GenerateLoadingFromInternalForces of substructure geometry", (Action<IIdeaAttachmentAppender>)null);
			if (serviceInputParam.AnalysisModel == null)
			{
				throw new Exception("AnalysisModel is required!");
			}
			// Resets the provider before ReadResults builds a dangerous combination setup from it.
			serviceInputParam.StructuralModel.GetDangerousCombiProvider().Clear();
			// Distinct members of both real and theoretical design members, in first-seen order.
			// ReadResults reads results for exactly these members, and the export writes their FEM
			// elements.
			List<IMember1D> list = new List<IMember1D>();
			foreach (IDesignMemberInSubStructure realMember in geometry.RealMembers)
			{

				foreach (IModelItem member in realMember.DesignMember.Members)
				{
					IMember1D memb = member as IMember1D;
					if (!list.Contains(memb))
					{
						list.Add(memb);
					}
				}
			}
			foreach (IDesignMemberInSubStructure theoreticalMember in geometry.TheoreticalMembers)
			{

				foreach (IModelItem member2 in theoreticalMember.DesignMember.Members)
				{
					IMember1D memb2 = member2 as IMember1D;
					if (!list.Contains(memb2))
					{
						list.Add(memb2);
					}
				}
			}
			// resultsOnimpulses gets one ResultOnMember per member, each holding sections whose
			// Results lists are indexed by combination. resImpulses maps a FEM element id to a
			// list indexed by combination, and each entry maps a position on the element to its
			// force vector.
			ResultOnMembers resultsOnimpulses = new ResultOnMembers();
			IList<CombiDescription> dangerCombiList = new List<CombiDescription>();

			Dictionary<int, IList<IDictionary<float, IList<ResultVectorBeam>>>> resImpulses = new Dictionary<int, IList<IDictionary<float, IList<ResultVectorBeam>>>>();
			// When the project has no solver result manager, ReadResults returns before choosing
			// combinations. dangerCombiList then stays empty, no case is created and only the
			// clearing below takes effect.
			ReadResults(list, serviceInputParam, structureLoading, resultsOnimpulses, ref dangerCombiList, resImpulses);
			

			// One new load case is made for each combination, so num is also the case count.
			int num = dangerCombiList.Count;
			IContainer<IStructureLoadCase> container = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IStructureLoadCase>();
			int nextIdILoadOnLine = 1;
			int nextIdIPointLoadOnLine = 1;
			// Old ids are saved before the cases are removed so that new case i can take old id i.
			// Example: old ids 7 and 9 with three combinations give cases 7, 9 and one whose id
			// the factory picks.
			List<int> loadCaseIds = new List<int>();
			foreach (IStructureLoadCase loadCase in structureLoading.LoadCases)
			{
				loadCase.Clear();

				loadCaseIds.Add(loadCase.Id);
			}
			foreach (int id in loadCaseIds)
			{
				container.Remove(id);
			}
			List<DangerToLC> lcdLoadcase = new List<DangerToLC>();
			// Cases are added back by CreateLoads only when at least one load is derived for them.
			// A combination with no derived loads still keeps its entry in lcdLoadcase and still
			// gets result files.
			structureLoading.LoadCases.Clear();
			ILoadingItemFactory loadingItemFactory = serviceInputParam.StructuralModel.LoadingFactory;
			// lcdLoadcase is filled in dangerCombiList order, so index i here is the same
			// combination index that MemberForces uses to read section results.
			for (int i = 0; i < num; i++)
			{
				IStructureLoadCase lcd;
				if (loadCaseIds.Count > i)
				{
					lcd = loadingItemFactory.CreateStructureLoadCase(loadCaseIds[i]);
				}
				else
				{
					lcd = loadingItemFactory.CreateStructureLoadCase();
				}
				lcdLoadcase.Add(new DangerToLC
				{
					CombiDescription = dangerCombiList[i],
					Scd = lcd
				});
				// New lists are set so that the load passes can append to them.
				lcd.LoadsOnLine = new List<ILoadOnLine>();
				lcd.PointLoadsOnLine = new List<IPointLoadOnLine>();
			}
			// First pass: real members get line loads between their connection points, and
			// supported end point loads.
			foreach (IDesignMemberInSubStructure realMember2 in geometry.RealMembers)
			{
				IDesignMember designMember = realMember2.DesignMember;
				List<IMember1D> realMembers = new List<IMember1D>();
				foreach (IModelItem member3 in designMember.Members)
				{
					IMember1D item = member3 as IMember1D;
					if (!realMembers.Contains(item))
					{
						realMembers.Add(item);
					}
				}
				CreateLoads(realMembers, serviceInputParam, resultsOnimpulses, lcdLoadcase, structureLoading, realMember2, geometry, realmember: true, null, ref nextIdILoadOnLine, ref nextIdIPointLoadOnLine);
			}

			// Keyed by load case id, this holds point loads from theoretical members, already
			// turned into global axes, that do not lie at a supported end. The theoretical pass
			// fills it and CreateLoadsRelated moves them onto real members, so it must stay shared
			// across both loops.
			Dictionary<int, List<IPointLoadOnLine>> relatedImpulsesLcd = new Dictionary<int, List<IPointLoadOnLine>>();
			foreach (IDesignMemberInSubStructure theoreticalMember2 in geometry.TheoreticalMembers)
			{
				IDesignMember designMember2 = theoreticalMember2.DesignMember;
				List<IMember1D> theoreticalMembers = new List<IMember1D>();
				foreach (IModelItem member4 in designMember2.Members)
				{
					IMember1D memb3 = member4 as IMember1D;
					if (!theoreticalMembers.Contains(memb3))
					{
						theoreticalMembers.Add(memb3);
					}
				}
				CreateLoads(theoreticalMembers, serviceInputParam, resultsOnimpulses, lcdLoadcase, structureLoading, theoreticalMember2, geometry, realmember: false, relatedImpulsesLcd, ref nextIdILoadOnLine, ref nextIdIPointLoadOnLine);
			}
			// Third pass: every real member is checked against all stored point loads, and each
			// load lying inside one of its members becomes a short line load there.
			foreach (IDesignMemberInSubStructure item3 in geometry.RealMembers)
			{
				IDesignMember designMember3 = item3.DesignMember;
				List<IMember1D> relatedMembers = new List<IMember1D>();
				foreach (IModelItem member5 in designMember3.Members)
				{
					IMember1D memb4 = member5 as IMember1D;
					if (!relatedMembers.Contains(memb4))
					{
						relatedMembers.Add(memb4);
					}
				}
				CreateLoadsRelated(relatedMembers, serviceInputParam, lcdLoadcase, structureLoading, item3, geometry, relatedImpulsesLcd, ref nextIdILoadOnLine, ref nextIdIPointLoadOnLine);
			}
			// Nothing is written to disk when substructureDir is null or empty. The folders are
			// created if they are missing: the root, an Analysis folder for per-case results and
			// an Imported folder for the model.
			if (!string.IsNullOrEmpty(substructureDir))
			{
				if (!Directory.Exists(substructureDir))
				{
					Directory.CreateDirectory(substructureDir);
				}
				string analysisdir = Path.Combine(substructureDir, "Analysis");
				if (!Directory.Exists(analysisdir))
				{
					Directory.CreateDirectory(analysisdir);
				}
				string text = Path.Combine(substructureDir, "Imported");
				if (!Directory.Exists(text))
				{
					Directory.CreateDirectory(text);
				}
				AnalysisModelK2 instance = AnalysisModelK2.GetInstance(text, 5);
				// Empties the instance so that content left from an earlier export does not mix
				// with this one.
				instance.Clear();
				// Collects the end node ids of every copied element so that only those nodes are
				// exported below.
				HashSet<int> hashSet = new HashSet<int>();
				foreach (IMember1D item4 in list)
				{
					foreach (IElement1D item5 in item4.Elements1D)
					{
						IList<IFemElement1D> femel;
						// A structural element that has no FEM mapping is left out of the export.
						if (!serviceInputParam.AnalysisModel.MapStructuralElem1D.TryGetValue(item5.Id, out femel))
						{
							continue;
						}
						IList<IFemElement1D> femElements = new List<IFemElement1D>();
						foreach (IFemElement1D item6 in femel)
						{
							hashSet.Add(item6.IdBeginNode);
							hashSet.Add(item6.IdEndNode);
							// Each FEM element is rebuilt as a new FemElement1D with the same id,
							// nodes, directions, eccentricities, length and rotation, and the new
							// objects belong to the exported model.
							FemElement1D femElement1D = new FemElement1D(item6.Type);
							femElement1D.ID = item6.ID;
							femElement1D.IdBeginNode = item6.IdBeginNode;
							femElement1D.IdEndNode = item6.IdEndNode;
							femElement1D.IdPhysicalType1D = item6.IdPhysicalType1D;
							femElement1D.DirectionX = item6.DirectionX;
							femElement1D.DirectionY = item6.DirectionY;
							femElement1D.DirectionZ = item6.DirectionZ;
							femElement1D.DirectionXPrinciple = item6.DirectionXPrinciple;
							femElement1D.DirectionYPrinciple = item6.DirectionYPrinciple;
							femElement1D.DirectionZPrinciple = item6.DirectionZPrinciple;
							femElement1D.EccentricityBeginX = item6.EccentricityBeginX;
							femElement1D.EccentricityBeginY = item6.EccentricityBeginY;
							femElement1D.EccentricityBeginZ = item6.EccentricityBeginZ;
							femElement1D.EccentricityEndX = item6.EccentricityEndX;
							femElement1D.EccentricityEndY = item6.EccentricityEndY;
							femElement1D.EccentricityEndZ = item6.EccentricityEndZ;
							femElement1D.Length = item6.Length;
							femElement1D.Alpha = item6.Alpha;
							instance.FemElements1D.Add(femElement1D);
							femElements.Add(femElement1D);
						}
						instance.MapStructureElem1D.Add(item5.Id, femElements);
					}
				}
				foreach (int item7 in hashSet)
				{
					int nodeid = item7;
					// Searches the analysis model's nodes linearly for an AnalysisModel.Node with
					// this id; when none matches, the node is left out.
					IPoint3D iPoint3D = serviceInputParam.AnalysisModel.Nodes.FirstOrDefault((IPoint3D it) => it is AnalysisModel.Node analyzModelNode && analyzModelNode.Id == nodeid);
					if (iPoint3D != null)
					{
						Node node = new Node(iPoint3D as Point3D);
						node.Id = nodeid;
						instance.Nodes.Add(node);
					}
				}
				// The model is committed before any result file is written into the case folders.
				instance.Commit();
				int caseIndex = 0;
				foreach (DangerToLC item8 in lcdLoadcase)
				{
					// Each case writes into Analysis/<case id>/Imp. The instance's Directory is
					// pointed there, so the file helpers below create their files in that folder.
					string caseDirectory = Path.Combine(analysisdir, item8.Scd.Id.ToString());
					if (!Directory.Exists(caseDirectory))
					{
						Directory.CreateDirectory(caseDirectory);
					}
					string impulsDirectory = Path.Combine(caseDirectory, "Imp");
					if (!Directory.Exists(impulsDirectory))
					{
						Directory.CreateDirectory(impulsDirectory);
					}
					instance.Directory = impulsDirectory;
					StructuralAnalysisSimple.FillAllResFiles(null, instance);
					BinaryWriter binaryWriter = StructuralAnalysisSimple.CreateResFileEmpy(".r04", null, instance);
					BinaryWriter binaryWriter2 = StructuralAnalysisSimple.CreateResFileEmpy(".s04", null, instance);
					// The .s04 header holds the element count and then the constant 1. After it
					// comes one index entry per element: element id, number of positions and an
					// offset into the .r04 data.
					long value = resImpulses.Count;
					long headerConstant = 1L;
					binaryWriter2.Write(value);
					binaryWriter2.Write(headerConstant);
					long bytesWritten = 0L;
					long pos = 0L;
					foreach (KeyValuePair<int, IList<IDictionary<float, IList<ResultVectorBeam>>>> item9 in resImpulses)
					{
						int key = item9.Key;
						// caseIndex is the position of this case in lcdLoadcase, which was built in
						// dangerCombiList order. It therefore selects the matching combination's
						// results that ReadResults stored for this element.
						IDictionary<float, IList<ResultVectorBeam>> dictionary = item9.Value[caseIndex];
						StructuralAnalysisSimple.WriteIndexElement1D(key, dictionary.Count, pos, binaryWriter2);
						bytesWritten = StructuralAnalysisSimple.WriteResultsElement1D(dictionary, binaryWriter);
						// The offset for each element is the sum of the values returned for the
						// elements written before it. Example: if the first two calls return 96
						// and 48, the third element is indexed at 144.
						pos += bytesWritten;
					}
					binaryWriter.Close();
					binaryWriter2.Close();
					// Each case folder also gets a .s99 file with the case id and a fixed .err
					// message, alongside the .r04 and .s04 files.
					CreateResFile99(instance, item8.Scd.Id);
					CreateResFileErr(instance);
					caseIndex++;
				}
				instance.Dispose();
			}
			// Disposed only after the export has finished.
			serviceInputParam.StructuralModel.DisposeDangerousCombiProvider();
		}

		/// <summary>
		/// Replaces any existing .s99 file next to the solver input with a long 1 followed by the
		/// int case id. BinaryWriter writes these as 8 and 4 bytes, so the file is 12 bytes.
		/// </summary>
		private static void CreateResFile99(IAnalysisModel analysisModel, int lcid)
		{
			string text = analysisModel.NameSolverInputFileNoExt + ".s99";
			if (File.Exists(text))
			{
				File.Delete(text);
			}
			BinaryWriter binaryWriter = new BinaryWriter(File.Open(text, FileMode.Create));
			long value = 1L;
			binaryWriter.Write(value);
			binaryWriter.Write(lcid);
			binaryWriter.Close();
		}

		/// <summary>
		/// Replaces any existing .err file next to the solver input with a fixed message block that
		/// reports the solution as OK.
		/// </summary>
		private static void CreateResFileErr(IAnalysisModel analysisModel)
		{
			string text = analysisModel.NameSolverInputFileNoExt + ".err";
			if (File.Exists(text))
			{
				File.Delete(text);
			}
			FileStream fileStream = new FileStream(text, FileMode.Create, FileAccess.Write);
			using (StreamWriter streamWriter = new StreamWriter(fileStream))
			{
				streamWriter.WriteLine("<SolverMessage>");
				streamWriter.WriteLine("<MsgType>msg</MsgType>");
				streamWriter.WriteLine("<Id>0</Id>");
				streamWriter.WriteLine("<Caption>Solution is OK</Caption>");
				streamWriter.WriteLine("<StopReason>didNotStop</StopReason>");
				streamWriter.WriteLine("</SolverMessage>");
			}
			fileStream.Close();
		}

		/// <summary>
		/// Packs the case list from GenerateSurfaceLoads into a LoadingModel and sets nothing else
		/// on it.
		/// </summary>
		public static SyneLin.Connections.Structure.LoadingModel GenerateLoads(ISubStructureLoading structureLoading, IGeometricalModel geometricalModel)
		{
			return new SyneLin.Connections.Structure.LoadingModel
			{
				LoadCases = GenerateSurfaceLoads(structureLoading, geometricalModel)
			};
		}

		/// <summary>
		/// Lazily yields one surface load for each chosen plate of the member's first beam that the
		/// load strip overlaps. It yields nothing when member is null, the member has no beam or no
		/// plate fits. The strip is LoadWidth wide around the load line, and its intensity is the
		/// mean of the begin and end impulses divided by that width.
		/// </summary>
		private static IEnumerable<ILoadOnSurface> GenerateSurfaceLoad(ILoadOnLine loadOnLine, IMemberInSubstructureModel member)
		{
			ICompoundConnectionPart beam = ((member != null) ? member.Beams.Values.FirstOrDefault() : null);
			if (beam == null)
			{
				yield break;
			}
			ICollection<IPlate> plates = beam.Plates.Values;
			// A single Border value maps to one plate type. All gives every plate. Any other value
			// gives an empty list, which sends the code to the fallback below.
			List<IPlate> loadedPlates = GetSuitablePlates(plates, loadOnLine.Location);
			if (loadedPlates.Count == 0)
			{
				TryAddSurfaceLoad(Border.Right, beam.LCS.AxisZ, 1);
				TryAddSurfaceLoad(Border.Left, beam.LCS.AxisZ, -1);
				TryAddSurfaceLoad(Border.Under, beam.LCS.AxisY, -1);
				TryAddSurfaceLoad(Border.Upper, beam.LCS.AxisY, 1);
				// It measures signed distances of plate centre planes from a plane through the
				// beam origin normal to axis, and keeps plates with distance*sign >= 0. All ties
				// at the maximum are added. Example: for sign -1 and distances -20, -5 and 3, the
				// products are 20, 5 and -3, so only the plate at -20 is added.
				void TryAddSurfaceLoad(Border border, Vector3D axis, int sign)
				{
					if ((loadOnLine.Location & border) != 0 && ConnectionModelTools.GetPerpendicularPlatesToVector(plates, axis.ToMediaVector(), out var plateMatches, 0.1))
					{
						Plane3D tempPlane = new Plane3D(((ICompoundConnectionPart)beam).LCS.Origin.ToMediaPoint(), axis.ToMediaVector());
						IEnumerable<(double DistanceToLoadPlane, IPlate p)> source = plateMatches.Select((IPlate p) => (DistanceToLoadPlane: tempPlane.GetPointDistance(((Plane3D)p.CenterPlane).PointOnPlane.ToIndoPoint3D()), p: p)).Where(((double DistanceToLoadPlane, IPlate p) dp) => dp.DistanceToLoadPlane * (double)sign >= 0.0);
						if (source.Any())
						{
							double max = source.Max(((double DistanceToLoadPlane, IPlate p) dp) => dp.DistanceToLoadPlane * (double)sign);
							loadedPlates.AddRange(from dp in source
								where GALVENO.Extension.IsEqual(max, dp.DistanceToLoadPlane * (double)sign, 1e-10)
								select dp.p);
						}
					}
				}
			}
			if (loadedPlates.Count == 0)
			{
				yield break;
			}
			// The beam's axes are used to bring local impulses and the local eccentricity into
			// global coordinates.
			Matrix44 searchLcs = new Matrix44(beam.LCS.AxisX, beam.LCS.AxisY, beam.LCS.AxisZ);
			IPoint3D bTranslation = new Point3D(loadOnLine.Bimp.X, loadOnLine.Bimp.Y, loadOnLine.Bimp.Z);
			IPoint3D eTranslation = new Point3D(loadOnLine.Eimp.X, loadOnLine.Eimp.Y, loadOnLine.Eimp.Z);
			// For LCS loads the impulses are made global here, and later each plate turns them
			// into its own LCS.
			if (loadOnLine.Direction == LoadDirection.LCS)
			{
				bTranslation = searchLcs.TransformToGCS(bTranslation);
				eTranslation = searchLcs.TransformToGCS(eTranslation);
			}
			IPolyLine3D loadLine = loadOnLine.GeometryPolyLine;
			// The line is shifted by the member's eccentricity at the start of its first element,
			// which is given in global axes.
			Vector3D? globalEccentricity = GetGlobalEccentricity(member.DesignMember);
			if (globalEccentricity.HasValue)
			{
				loadLine = new PolyLine3D(loadLine);
				GeomOperation.Move(loadLine, globalEccentricity.Value);
			}
			// A partial line is cut only when the range differs from 0..1 by more than 0.001. A
			// begin of 0.0005 still counts as the full line.
			if (GALVENO.Extension.IsGreater(loadOnLine.RelativeBeginPosition, 0.0, 0.001) || GALVENO.Extension.IsLesser(loadOnLine.RelativeEndPosition, 1.0, 0.001))
			{
				IList<ISegment3D> partialPolyline = GeomOperation.GetPartialPolyline(loadLine, loadOnLine.RelativeBeginPosition, loadOnLine.RelativeEndPosition);
				loadLine = new PolyLine3D(partialPolyline);
			}
			// HasEccentricity tests four offsets, but the shift here uses only ExY, as a local y
			// offset turned to global.
			if (HasEccentricity(loadOnLine))
			{
				loadLine = new PolyLine3D(loadLine);
				Vector3D localEccentricity = new Vector3D(0.0, loadOnLine.ExY, 0.0);
				Vector3D v = searchLcs.TransformToGCS(localEccentricity);
				GeomOperation.Move(loadLine, v);
			}
			// For each plate, the line and the outline are taken into the plate plane. The line is
			// offset by minus and plus half the width, one side is reversed, and both are joined
			// into a closed strip. Example: a width of 100 gives offsets of -50 and +50.
			foreach (IPlate loadedPlate in loadedPlates)
			{
				IPolyLine2D loadedPlateOutline = SyneLin.Connections.Commands.GeometryTools.ConvertTo2D(loadedPlate.Geometry.Outline, loadedPlate.LCS);
				IPolyLine2D loadLine2D = SyneLin.Connections.Commands.GeometryTools.ConvertTo2D(loadLine, loadedPlate.LCS);
				IPolyLine2D original = GeomTools2D.CreatePolygonOffset(loadLine2D, (0.0 - loadOnLine.LoadWidth) / 2.0, 5.0);
				IPolyLine2D iPolyLine2D = GeomTools2D.CreatePolygonOffset(loadLine2D, loadOnLine.LoadWidth / 2.0, 5.0);
				GeomTools2D.ReversePolyline(ref iPolyLine2D);
				IPolyLine2D obj = original;
				obj.Segments.Add(new LineSegment2D(iPolyLine2D.StartPoint));
				obj.Segments.AddRange(iPolyLine2D.Segments);
				obj.Close();
				CI.Geometry2D.ClipperController clipperController = new CI.Geometry2D.ClipperController(5.0, 1e8, false);
				clipperController.Add(loadedPlateOutline, ClipperLib.PolyType.ptSubject);
				clipperController.Add(obj, ClipperLib.PolyType.ptClip);
				// Only the first intersection region is used. A plate the strip misses gets no
				// load.
				IRegion2D region2D = clipperController.Intersection().FirstOrDefault();
				if (region2D == null)
				{
					continue;
				}
				IRegion3D region3D = GeomOperation.ConvertTo3D(region2D);
				// The region is taken back into global coordinates, and its axes are set to the
				// plate's axes.
				GeomOperation.TransformToGCS(loadedPlate.LCS, region3D);
				region3D.LCS.VecX = loadedPlate.LCS.AxisX;
				region3D.LCS.VecY = loadedPlate.LCS.AxisY;
				region3D.LCS.VecZ = loadedPlate.LCS.AxisZ;
				// Example: Bimp (0,0,-10), Eimp (0,0,-30) and width 100 give (0,0,-0.2). A zero
				// width never reaches here, because GenerateSurfaceLoads keeps such loads as line
				// loads.
				IPoint3D direction = GeomOperation.Multiply(GeomOperation.Add(bTranslation, eTranslation), 0.5 / loadOnLine.LoadWidth);
				if (loadOnLine.Direction == LoadDirection.LCS)
				{
					direction = loadedPlate.LCS.TransformToLCS(direction);
				}
				yield return new LoadOnSurface
				{
					Id = loadOnLine.Id,
					Direction = loadOnLine.Direction,
					ReferencedGeometry = loadedPlate.Geometry,
					Geometry = region3D,
					Fx = direction.X,
					Fy = direction.Y,
					Fz = direction.Z
				};
			}
		}

		/// <summary>
		/// Builds the output case list in input order. A case without line loads is passed on as
		/// the same object, point loads unchanged. Any other case becomes a shallow copy with the
		/// same id and new line and surface lists, and its point loads are remapped.
		/// </summary>
		private static List<ILoadCase> GenerateSurfaceLoads(ISubStructureLoading structureLoading, IGeometricalModel geometricalModel)
		{
			List<ILoadCase> list = new List<ILoadCase>(structureLoading.LoadCases.Count);
			foreach (IStructureLoadCase loadCase in structureLoading.LoadCases)
			{
				if (loadCase.LoadsOnLine.Count <= 0)
				{
					list.Add(loadCase);
					continue;
				}
				ILoadCase loadCase2 = loadCase.GetShallowCopy() as ILoadCase;
				loadCase2.Id = loadCase.Id;
				loadCase2.LoadsOnLine = new List<ILoadOnLine>();
				loadCase2.LoadsOnSurface = new List<ILoadOnSurface>();
				foreach (ILoadOnLine item in loadCase.LoadsOnLine)
				{
					ILoadOnLine loadOnLine = item;
					// Line loads with zero begin and end impulses are dropped.
					if (loadOnLine.Bimp.IsZero() && loadOnLine.Eimp.IsZero())
					{
						continue;
					}
					// The member is found by reference equality between its loading geometry and
					// the load's polyline. A load with no matching member is dropped.
					IMemberInSubstructureModel iMemberInSubstructureModel = geometricalModel.MembersInSubstructure.FirstOrDefault((IMemberInSubstructureModel m) => m.DesignMember.LoadingGeometry == loadOnLine.GeometryPolyLine);
					if (iMemberInSubstructureModel == null)
					{
						continue;
					}
					ConnectedBeam connectedBeam = iMemberInSubstructureModel.Beams.Values.FirstOrDefault() as ConnectedBeam;
					if (connectedBeam != null && connectedBeam.Material is IMatConcreteECEN)
					{
						// This writes to the source load object itself, so a concrete member's
						// load keeps Location None in structureLoading as well.
						loadOnLine.Location = Border.None;
					}
					// The load stays a line load when its width is zero, it has no location, the
					// member is not a connected member or any of its beams is a tube. Otherwise it
					// is spread over plates.
					if (loadOnLine.LoadWidth.IsZero(1e-9) || loadOnLine.Location == Border.None || iMemberInSubstructureModel.DesignMember.Type != ConnectedMemberType.ConnectedMember || iMemberInSubstructureModel.Beams.Values.Any((IConnectedBeam b) => b.IsTube()))
					{
						loadCase2.LoadsOnLine.Add(RemapLoadOnLine(loadOnLine, iMemberInSubstructureModel));
					}
					else
					{
						loadCase2.LoadsOnSurface.AddRange(GenerateSurfaceLoad(loadOnLine, iMemberInSubstructureModel));
					}
				}
				loadCase2.PointLoadsOnLine = new List<IPointLoadOnLine>(RemapPointLoadOnLine(loadCase.PointLoadsOnLine, geometricalModel));
				list.Add(loadCase2);
			}
			return list;
		}

		/// <summary>
		/// Uses the first element of the first IMember1D. First throws when the design member has
		/// no such member. Returns null when that element has no eccentricity, otherwise its start
		/// eccentricity in global axes.
		/// </summary>
		private static Vector3D? GetGlobalEccentricity(IDesignMemberInSubStructure designMember)
		{
			IElement1D segment = designMember.DesignMember.Members.OfType<IMember1D>().First().Elements1D[0];
			if (!segment.HasEccentricity)
			{
				return null;
			}
			IMatrix44 iMatrix = segment.GetLcsOnPosition(0.0);
			Vector3D eccentricity = segment.GetEccentricity(0.0);
			return iMatrix.TransformToGCS(eccentricity);
		}

		/// <summary>
		/// Right selects top flanges, Left selects bottom flanges, and Upper and Under select the
		/// upright. When more than one upright plate is found, the result is empty, so
		/// GenerateSurfaceLoad falls back to its distance-based search.
		/// </summary>
		private static List<IPlate> GetSuitablePlates(ICollection<IPlate> plates, Border location)
		{
			ConnectionPartType type;
			switch (location)
			{
			case Border.Right:
				type = ConnectionPartType.FlangeTop;
				break;
			case Border.Left:
				type = ConnectionPartType.FlangeBottom;
				break;
			case Border.Upper:
			case Border.Under:
				type = ConnectionPartType.BeamUpright;
				break;
			default:
				if (location == Border.All)
				{
					return plates.ToList();
				}
				return new List<IPlate>();
			}
			List<IPlate> list = plates.Where((IPlate p) => p.PartType == type).ToList();
			if (type == ConnectionPartType.BeamUpright && list.Count > 1)
			{
				return new List<IPlate>();
			}
			return list;
		}

		/// <summary>
		/// True when any of ExY, ExYEnd, ExZ or ExZEnd differs from zero by more than 1e-9.
		/// </summary>
		private static bool HasEccentricity(ILoadOnLine loadOnLine)
		{
			if (loadOnLine.ExY.IsZero(1e-9) && loadOnLine.ExYEnd.IsZero(1e-9) && loadOnLine.ExZ.IsZero(1e-9))
			{
				return !loadOnLine.ExZEnd.IsZero(1e-9);
			}
			return true;
		}

		/// <summary>
		/// Without member eccentricity it returns the given load unchanged. Otherwise it returns a
		/// new LoadOnLine built from it, referencing the member's loading geometry, with its
		/// polyline shifted by the eccentricity.
		/// </summary>
		private static ILoadOnLine RemapLoadOnLine(ILoadOnLine loadOnLine, IMemberInSubstructureModel dm)
		{
			Vector3D? globalEccentricity = GetGlobalEccentricity(dm.DesignMember);
			if (!globalEccentricity.HasValue)
			{
				return loadOnLine;
			}
			LoadOnLine loadOnLine2 = new LoadOnLine(loadOnLine)
			{
				ReferencedGeometry = dm.DesignMember.LoadingGeometry
			};
			PolyLine3D polyLine3D = new PolyLine3D(loadOnLine.GeometryPolyLine);
			GeomOperation.Move(polyLine3D, globalEccentricity.Value);
			loadOnLine2.GeometryPolyLine = polyLine3D;
			return loadOnLine2;
		}

		/// <summary>
		/// Zero loads, loads that match no member and members whose support lookup returns null are
		/// skipped. The copy goes on the loading geometry when the member has supports, otherwise
		/// on its first beam's reference line, which is null when there is no beam.
		/// </summary>
		private static IEnumerable<IPointLoadOnLine> RemapPointLoadOnLine(IEnumerable<IPointLoadOnLine> pointLoadsOnLine, IGeometricalModel geometricalModel)
		{
			foreach (IPointLoadOnLine item in pointLoadsOnLine)
			{
				IPointLoadOnLine pointLoadOnLine = item;
				if (pointLoadOnLine.IsZero())
				{
					continue;
				}
				IMemberInSubstructureModel iMemberInSubstructureModel = geometricalModel.MembersInSubstructure.FirstOrDefault((IMemberInSubstructureModel mm) => mm.DesignMember.LoadingGeometry == pointLoadOnLine.GeometryPolyLine);
				if (iMemberInSubstructureModel != null)
				{
					IList<IPointSupportNode> supports = StructureBuilderTools.GetSupports(iMemberInSubstructureModel, geometricalModel.Supports);
					if (supports != null)
					{
						PointLoadOnLine pointLoadOnLine2 = new PointLoadOnLine();
						pointLoadOnLine2.CopyFrom(pointLoadOnLine);
						pointLoadOnLine2.GeometryPolyLine = ((supports.Count > 0) ? iMemberInSubstructureModel.DesignMember.LoadingGeometry : iMemberInSubstructureModel.Beams.Values.FirstOrDefault()?.ReferenceLine);
						yield return pointLoadOnLine2;
					}
				}
			}
		}

		/// <summary>
		/// For each combination i it splits the design member into intervals and takes the section
		/// forces in each interval from MemberForces. InternalForcesDerivation then derives loads,
		/// which go into case i. Real members use spans between connection points shrunk by dl2.
		/// Theoretical members use their whole length. Line loads are moved onto the design
		/// member's loading geometry, and neighbouring similar partial loads are merged. Point
		/// loads are handled per member kind below.
		/// </summary>
		private static void CreateLoads(List<IMember1D> memsStructure, IServiceInputParam serviceInputParam, ResultOnMembers resIF, List<DangerToLC> subStructureLoadcase, ISubStructureLoading structureLoading, IDesignMemberInSubStructure designMemberInSubStructure, ISubStructureGeometry geometry, bool realmember, Dictionary<int, List<IPointLoadOnLine>> relatedImpulsesLcd, ref int nextIdILoadOnLine, ref int nextIdIPointLoadOnLine)
		{
			ILoadingItemFactory loadingItemFactory = serviceInputParam.StructuralModel.FakeLoadingFactory;
			// Created once and passed to every derivation call of this method, across all
			// combinations and intervals.
			ForcesMap forces = new ForcesMap();
			IList<IModelItem> members = memsStructure.Select((IMember1D g) => g).ToList<IModelItem>();
			serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IStructureLoadCase>();
			_ = serviceInputParam.StructuralModel.LoadingFactory;
			// For a theoretical member this records the supported ends: (first member, 0.0) when
			// the first element starts on a support node, and (last member, 1.0) when the last
			// element ends on one. Nodes are compared by model item id.
			List<Tuple<IMember1D, double>> list = new List<Tuple<IMember1D, double>>();
			if (!realmember)
			{
				foreach (IStructurePointSupportNode support3 in geometry.Supports)
				{
					if (((designMemberInSubStructure.DesignMember.Members[0] as IMember1D).Elements1D[0].LineSegment.StartPoint as IModelItem).Id == ((support3.GeoPoint as IModelItem).Id))
					{
						list.Add(new Tuple<IMember1D, double>(designMemberInSubStructure.DesignMember.Members[0] as IMember1D, 0.0));
						break;
					}
				}
				int num = designMemberInSubStructure.DesignMember.Members.Count - 1;
				int lastElementIndex = (designMemberInSubStructure.DesignMember.Members[num] as IMember1D).Elements1D.Count - 1;
				foreach (IStructurePointSupportNode support4 in geometry.Supports)
				{
					if (((designMemberInSubStructure.DesignMember.Members[num] as IMember1D).Elements1D[lastElementIndex].LineSegment.EndPoint as IModelItem).Id == ((support4.GeoPoint as IModelItem).Id))
					{
						list.Add(new Tuple<IMember1D, double>(designMemberInSubStructure.DesignMember.Members[num] as IMember1D, 1.0));
						break;
					}
				}
			}
			DesignMemberWrapper desMem = new DesignMemberWrapper(designMemberInSubStructure.DesignMember);
			serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IProjectData>().FirstOrDefault();
			// Section moduli and strength come from the first element's begin cross-section.
			// Strength is fy for steel, Fc for concrete and 0 for any other material.
			ICrossSection crossSection = (designMemberInSubStructure.DesignMember.Members.FirstOrDefault() as IMember1D).Elements1D.FirstOrDefault().CrossSectionBegin;
			double wel = crossSection.CssCharact.Wel1;
			double wel2 = crossSection.CssCharact.Wel2;
			double strength = 0.0;
			if (crossSection.Components.Items.FirstOrDefault().Material is IMatSteel)
			{
				strength = ((crossSection.Components.Items.FirstOrDefault().Material as IMatSteel)?.fy).GetValueOrDefault();
			}
			if (crossSection.Components.Items.FirstOrDefault().Material is IMatConcrete)
			{
				strength = ((crossSection.Components.Items.FirstOrDefault().Material as IMatConcrete)?.Fc).GetValueOrDefault();
			}
			// Example: fy 235 and Wel1 1000 give sigYWel 235000. Both products divide the merge
			// differences below.
			double sigYWel = strength * wel;
			double sigYW = strength * wel2;
			double length = desMem.Length;
			// Example: a design member length of 4 gives therVal 2.
			double therVal = 0.125 * length * length;
			// Declared once and passed by ref to every DerivateInternalForces call. The loops
			// below read whatever lists that call leaves in them.
			List<IPointLoadOnLine> impList = null;
			List<ILoadOnLine> loadOnLineList = null;
			List<IPointLoadOnLine> pointLoadList = null;
			for (int i = 0; i < subStructureLoadcase.Count; i++)
			{
				double dl2 = 0.1;
				List<double> dp = new List<double>();
				if (realmember)
				{
					// Each connection node is taken into every member's start LCS. When its X lies
					// on the member, the chained distance plus X is kept. Example: members 3 and 2
					// long with the node at X=1 on the second give 4. A node at the shared end
					// gives 3 from both members and is kept once.
					foreach (IConnectionPoint connectedPoint in designMemberInSubStructure.SortedConnections)
					{
						double distance = 0.0;
						foreach (IMember1D m in designMemberInSubStructure.DesignMember.Members)
						{
							double length2 = m.Geometry.GetLength();
							IPoint3D iPoint3D = m.Geometry.GetLCSMatrix(0.0).TransformToLCS(connectedPoint.Node);
							if (0.0 <= iPoint3D.X && iPoint3D.X <= length2)
							{
								double item = iPoint3D.X + distance;
								if (!dp.Contains(item))
								{
									dp.Add(item);
								}
							}
							distance += length2;
						}
					}
				}
				else
				{
					// A theoretical member is one interval from 0 to its total length, with no
					// shrink.
					double distance = 0.0;
					foreach (IMember1D item2 in designMemberInSubStructure.DesignMember.Members)
					{
						distance += item2.Geometry.GetLength();
					}
					dp.Add(0.0);
					dp.Add(distance);
					dl2 = 0.0;
				}
				// Interval ends not at 0 or at the length move inward by dl2. Example: dp [0, 1.5,
				// 4] with length 4 gives [0, 1.4] and [1.6, 4]. When dp has fewer than two points,
				// no interval is made.
				for (int j = 0; j < dp.Count - 1; j++)
				{
					double begin = dp[j];
					double end = dp[j + 1];
					if (!GALVENO.Extension.IsEqual(begin, 0.0, 0.0001))
					{
						begin = dp[j] + dl2;
					}
					if (!GALVENO.Extension.IsEqual(end, length, 0.0001))
					{
						end = dp[j + 1] - dl2;
					}
					ForcesMap impForcesMap = MemberForces(memsStructure, resIF, i, begin, end);
					// When no loads are derived, the interval adds nothing, and the case is not
					// added to structureLoading for it.
					if (!SyneLin.Services.Concrete.ServiceOne.InternalForcesDerivation.DerivateInternalForces(members, impForcesMap, forces, loadingItemFactory, ref impList, ref loadOnLineList, ref pointLoadList))
					{
						continue;
					}
					IStructureLoadCase lcd = subStructureLoadcase[i].Scd;
					// A case joins structureLoading the first time it gets derived loads, and
					// later intervals find it by id.
					if (!structureLoading.LoadCases.Any((IStructureLoadCase c) => c.Id == lcd.Id))
					{
						structureLoading.LoadCases.Add(lcd);
					}
					if(subStructureLoadcase[i].CombiDescription.CombinationInputPrint != null)
                    { 
						lcd.Name = subStructureLoadcase[i].CombiDescription.CombinationInputPrint.Name;
					}
                    else
                    {
						lcd.Name = subStructureLoadcase[i].CombiDescription.CombinationInput.Name;
					}
					// Each derived line load is copied onto the design member's loading geometry
					// with new impulses and a fresh id. Positions are converted from the element
					// member to the design member and capped at 1.
					foreach (ILoadOnLine imp in loadOnLineList)
					{
						LoadOnLine loadOnLine4 = new LoadOnLine(imp)
						{
							Eimp = new LoadImpulse(imp.Eimp.X, imp.Eimp.Y, imp.Eimp.Z),
							Bimp = new LoadImpulse(imp.Bimp.X, imp.Bimp.Y, imp.Bimp.Z),
							GeometryPolyLine = designMemberInSubStructure.LoadingGeometry
						};
						ILoadOnLine iLoadOnLine = loadOnLine4;
						int newId = nextIdILoadOnLine;
						nextIdILoadOnLine = newId + 1;
						iLoadOnLine.Id = newId;
						// Matched by reference equality of geometry, and the result is null when
						// no member owns the polyline.
						IMember1D member = memsStructure.Find((IMember1D c) => c.Geometry == imp.GeometryPolyLine);
						loadOnLine4.RelativeBeginPosition = desMem.GetRelativePosition(member, imp.RelativeBeginPosition, true);
						loadOnLine4.RelativeEndPosition = desMem.GetRelativePosition(member, imp.RelativeEndPosition, true);
						if (loadOnLine4.RelativeEndPosition > 1.0)
						{
							loadOnLine4.RelativeEndPosition = 1.0;
						}
						if (loadOnLine4.RelativeBeginPosition > 1.0)
						{
							loadOnLine4.RelativeBeginPosition = 1.0;
						}
						loadOnLine4.Modify();
						lcd.LoadsOnLine.Add(loadOnLine4);
					}
					// Scans the case's whole list, including loads from earlier intervals and
					// members. A previous partial load absorbs the current one when both share
					// geometry and their X impulses match within 10. The Y and Z gaps, scaled by
					// therVal, must also be under 1% of sigYWel and sigYW. After a merge, k and
					// count step back so the next load is compared with the extended one.
					int count = lcd.LoadsOnLine.Count;
					for (int k = 1; k < count; k++)
					{
						ILoadOnLine iLoadOnLine2 = lcd.LoadsOnLine[k - 1];
						ILoadOnLine iLoadOnLine3 = lcd.LoadsOnLine[k];
						if (iLoadOnLine2.Type == LoadType.PartialLoad && iLoadOnLine3.GeometryPolyLine == iLoadOnLine2.GeometryPolyLine)
						{
							double diffY = therVal * (iLoadOnLine2.Bimp.Y - iLoadOnLine3.Eimp.Y);
							double diffZ = therVal * (iLoadOnLine2.Bimp.Z - iLoadOnLine3.Eimp.Z);
							// Example: therVal 2 with previous Bimp.Y 10 and current Eimp.Y 9
							// gives diffY 2, and 2/235000 is far below 0.01. With strength 0 the
							// quotient is infinite or NaN, so no pair merges.
							if (GALVENO.Extension.IsEqual(iLoadOnLine3.Bimp.X, iLoadOnLine2.Eimp.X, 10.0) && Math.Abs(diffY / sigYWel) < 0.01 && Math.Abs(diffZ / sigYW) < 0.01)
							{
								iLoadOnLine2.RelativeEndPosition = iLoadOnLine3.RelativeEndPosition;
								lcd.LoadsOnLine.RemoveAt(k);
								k--;
								count--;
							}
						}
					}
					// For theoretical members, a point load at a recorded supported end is copied
					// onto the loading geometry with a fresh id and a position floored at 0. Every
					// other point load is kept for CreateLoadsRelated.
					if (!realmember)
					{
						foreach (IPointLoadOnLine imp2 in pointLoadList)
						{
							IMember1D mem2 = memsStructure.Find((IMember1D c) => c.Geometry == imp2.GeometryPolyLine);
							bool flag = false;
							foreach (Tuple<IMember1D, double> item3 in list)
							{
								// A match needs the same member id and a position within 1e-10 of
								// the recorded 0.0 or 1.0.
								if ((item3.Item1).Id == (mem2).Id && GALVENO.Extension.IsEqual(item3.Item2, imp2.RelativePosition, 1e-10))
								{
									flag = true;
								}
							}
							if (!flag)
							{
								if (!relatedImpulsesLcd.TryGetValue(lcd.Id, out var value))
								{
									value = new List<IPointLoadOnLine>();
									relatedImpulsesLcd.Add(lcd.Id, value);
								}
								// The derived point load itself is overwritten with its force in
								// global axes before it is stored under the case id.
								Vector3D vector6 = memsStructure.Find((IMember1D c) => c.Geometry == imp2.GeometryPolyLine).GetLcsOnPosition(imp2.RelativePosition)
									.TransformToGCS(new Vector3D(imp2.Fx, imp2.Fy, imp2.Fz));
								imp2.Fx = vector6.DirectionX;
								imp2.Fy = vector6.DirectionY;
								imp2.Fz = vector6.DirectionZ;
								value.Add(imp2);
								continue;
							}
							PointLoadOnLine pointLoadOnLine4 = new PointLoadOnLine();
							pointLoadOnLine4.CopyFrom(imp2);
							IPointLoadOnLine iPointLoadOnLine = pointLoadOnLine4;
							int newId = nextIdIPointLoadOnLine;
							nextIdIPointLoadOnLine = newId + 1;
							iPointLoadOnLine.Id = newId;
							pointLoadOnLine4.GeometryPolyLine = designMemberInSubStructure.LoadingGeometry;
							pointLoadOnLine4.RelativePosition = desMem.GetRelativePosition(mem2, imp2.RelativePosition, true);
							if (pointLoadOnLine4.RelativePosition < 0.0)
							{
								pointLoadOnLine4.RelativePosition = 0.0;
							}
							pointLoadOnLine4.Modify();
							lcd.PointLoadsOnLine.Add(pointLoadOnLine4);
						}
					}
					else
					{
						// For real members, a load at the start or end is kept as is only when
						// that end point is a support. An interior load becomes a line load dl2
						// long with intensity F/dl2. Example: on a member 5 long, position 0.01 is
						// dropped, and position 0.5 gives a band from 0.49 to 0.51.
						foreach (IPointLoadOnLine imp3 in pointLoadList)
						{
							memsStructure.Find((IMember1D c) => c.Geometry == imp3.GeometryPolyLine);
							double length3 = imp3.GeometryPolyLine.GetLength();
							// relativeLength is dl2 as a fraction of the member length. A point load is
							// smeared over that band, so on a 5 long member the band is 0.02 wide,
							// centred on the load.
							double relativeLength = dl2 / length3;
							if (imp3.RelativePosition < 0.0001)
							{
								if (IsSupport(imp3.GeometryPolyLine.Segments.First().StartPoint, geometry.Supports))
								{
									lcd.PointLoadsOnLine.Add(imp3);
								}
							}
							else if (imp3.RelativePosition > 0.9999)
							{
								if (IsSupport(imp3.GeometryPolyLine.Segments.Last().EndPoint, geometry.Supports))
								{
									lcd.PointLoadsOnLine.Add(imp3);
								}
							}
							else if (relativeLength <= imp3.RelativePosition && imp3.RelativePosition <= 1.0 - relativeLength)
							{
								LoadOnLine loadOnLine6 = GetLoadOnLineImpuls(imp3, dl2);
								loadOnLine6.RelativeBeginPosition = imp3.RelativePosition - relativeLength * 0.5;
								loadOnLine6.RelativeEndPosition = imp3.RelativePosition + relativeLength * 0.5;
								loadOnLine6.GeometryPolyLine = imp3.GeometryPolyLine;
								ILoadOnLine iLoadOnLine = loadOnLine6;
								int newId = nextIdILoadOnLine;
								nextIdILoadOnLine = newId + 1;
								iLoadOnLine.Id = newId;
								loadOnLine6.Modify();
								lcd.LoadsOnLine.Add(loadOnLine6);
							}
						}
					}
					// Marks the case as changed once for every interval that derived loads.
					lcd.Modify();
				}
			}
		}

		/// <summary>
		/// True when any support's point has the same model item id as the given point.
		/// </summary>
		private static bool IsSupport(IPoint3D startPoint, IList<IStructurePointSupportNode> supports)
		{
			foreach (IStructurePointSupportNode support in supports)
			{
				if (((support.GeoPoint as IModelItem).Id) == ((startPoint as IModelItem).Id))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// For every case, each stored global point load is tested against this design member's
		/// members. Only points on a member at a relative position from 0.001 to 0.999 are used.
		/// The force is turned into that member's LCS, and the point load is overwritten with the
		/// result. A centred line load 0.1 long with intensity F/0.1 is then added to the case.
		/// </summary>
		private static void CreateLoadsRelated(List<IMember1D> memsStructure, IServiceInputParam serviceInputParam, List<DangerToLC> subStructureLoadcase, ISubStructureLoading structureLoading, IDesignMemberInSubStructure designMemberInSubStructure, ISubStructureGeometry geometry, Dictionary<int, List<IPointLoadOnLine>> relatedImpulsesLcd, ref int nextIdILoadOnLine, ref int nextIdIPointLoadOnLine)
		{
			double loadLength = 0.1;
			List<double> list = new List<double>();
			foreach (IConnectionPoint sortedConnection in designMemberInSubStructure.SortedConnections)
			{
				foreach (IMember1D member in designMemberInSubStructure.DesignMember.Members)
				{
					double length = member.Geometry.GetLength();
					IPoint3D point = member.Geometry.GetLCSMatrix(0.0).TransformToLCS(sortedConnection.Node);
					if (0.0 <= point.X && point.X <= length)
					{
						list.Add(point.X);
					}
				}
			}
			int count = subStructureLoadcase.Count;
			for (int i = 0; i < count; i++)
			{
				IStructureLoadCase scd = subStructureLoadcase[i].Scd;
				if (relatedImpulsesLcd.TryGetValue(scd.Id, out var value))
				{
					foreach (IPointLoadOnLine item in value)
					{
						IPoint3D point3D = item.GeometryPolyLine.GetPointOnPolyLine(item.RelativePosition);
						foreach (IMember1D member2 in designMemberInSubStructure.DesignMember.Members)
						{
							double position = 0.0;
							// A point that is not on this member within 0.001, or that lies too
							// close to either end, is skipped here.
							if (!GeomOperation.GetRelativePosition(member2.Geometry, point3D, ref position, 0.001) || !(0.001 <= position) || !(position <= 0.999))
							{
								continue;
							}
							Vector3D vector2 = member2.GetLcsOnPosition(position).TransformToLCS(new Vector3D(item.Fx, item.Fy, item.Fz));
							item.Fx = vector2.DirectionX;
							item.Fy = vector2.DirectionY;
							item.Fz = vector2.DirectionZ;
							double length2 = member2.Geometry.GetLength();
							double relativeLength = loadLength / length2;
							LoadOnLine loadOnLine = GetLoadOnLineImpuls(item, loadLength);
							loadOnLine.RelativeBeginPosition = position - relativeLength * 0.5;
							loadOnLine.RelativeEndPosition = position + relativeLength * 0.5;
							loadOnLine.GeometryPolyLine = member2.Geometry;
							loadOnLine.Id = nextIdILoadOnLine++;
							loadOnLine.Modify();
							scd.LoadsOnLine.Add(loadOnLine);
						}
					}
				}
				// Every case is marked as changed, including cases that got no related loads.
				scd.Modify();
			}
		}

		/// <summary>
		/// Returns a uniform line load whose begin and end impulses are the point force divided by
		/// dl, so over a length dl it sums back to the force. Example: Fz -12 and dl 0.1 give -120.
		/// Positions and geometry are left for the caller to set.
		/// </summary>
		private static LoadOnLine GetLoadOnLineImpuls(IPointLoadOnLine imp, double dl)
		{
			LoadOnLine obj = new LoadOnLine();
			double x = imp.Fx / dl;
			double y = imp.Fy / dl;
			double z = imp.Fz / dl;
			obj.Bimp = new LoadImpulse(x, y, z);
			obj.Eimp = new LoadImpulse(x, y, z);
			return obj;
		}

		/// <summary>
		/// Collects the forces of combination lc for each member's sections whose position is in
		/// [beg, end], keyed by member and position. A section just before beg gives the next
		/// section's forces keyed at beg. A section just after end gives the previous section's
		/// forces keyed at end. Example: sections at 0, 1, 2 and 3 with the interval 0.5 to 2.5
		/// give keys 0.5 (from 1), 1, 2 and 2.5 (from 2).
		/// </summary>
		private static ForcesMap MemberForces(List<IMember1D> memsStructure, ResultOnMembers resIF, int lc, double beg, double end)
		{
			ForcesMap forcesMap = new ForcesMap();
			// ToDictionary throws when two results share a member id.
			IDictionary<int, ResultOnMember> dictionary = resIF.Members.ToDictionary((ResultOnMember g) => g.Member.Id, (ResultOnMember g) => g);
			foreach (IMember1D item in memsStructure)
			{
				if (!dictionary.TryGetValue(item.Id, out var value))
				{
					continue;
				}
				for (int i = 0; i < value.Results.Count; i++)
				{
					ResultOnSection resultOnSection = value.Results[i] as ResultOnSection;
					if (beg <= resultOnSection.Position && resultOnSection.Position <= end)
					{
						// A section holding no result for this combination adds nothing.
						if (lc >= resultOnSection.Results.Count)
						{
							continue;
						}
						ResultOfInternalForces resultOfInternalForces = resultOnSection.Results[lc] as ResultOfInternalForces;
						InternalForce internalForce = new InternalForce(resultOfInternalForces.N, resultOfInternalForces.Qy, resultOfInternalForces.Qz, resultOfInternalForces.Mx, resultOfInternalForces.My, resultOfInternalForces.Mz);
						Tuple<IMember1D, double> key = new Tuple<IMember1D, double>(item, resultOnSection.Position);
						if (!forcesMap.ContainsKey(key))
						{
							forcesMap.Add(key, internalForce);
						}
					}
					else if (resultOnSection.Position < beg)
					{
						if (i >= value.Results.Count - 1)
						{
							continue;
						}
						ResultOnSection resultOnSection2 = value.Results[i + 1] as ResultOnSection;
						if (resultOnSection.Position < beg && beg <= resultOnSection2.Position)
						{
							ResultOfInternalForces resultOfInternalForces2 = resultOnSection2.Results[lc] as ResultOfInternalForces;
							InternalForce internalForce2 = new InternalForce(resultOfInternalForces2.N, resultOfInternalForces2.Qy, resultOfInternalForces2.Qz, resultOfInternalForces2.Mx, resultOfInternalForces2.My, resultOfInternalForces2.Mz);
							Tuple<IMember1D, double> key2 = new Tuple<IMember1D, double>(item, beg);
							if (!forcesMap.ContainsKey(key2))
							{
								forcesMap.Add(key2, internalForce2);
							}
						}
					}
					else
					{
						if (!(end < resultOnSection.Position) || i <= 0)
						{
							continue;
						}
						ResultOnSection resultOnSection3 = value.Results[i - 1] as ResultOnSection;
						if (resultOnSection3.Position < end && end <= resultOnSection.Position)
						{
							ResultOfInternalForces resultOfInternalForces3 = resultOnSection3.Results[lc] as ResultOfInternalForces;
							InternalForce internalForce3 = new InternalForce(resultOfInternalForces3.N, resultOfInternalForces3.Qy, resultOfInternalForces3.Qz, resultOfInternalForces3.Mx, resultOfInternalForces3.My, resultOfInternalForces3.Mz);
							Tuple<IMember1D, double> key3 = new Tuple<IMember1D, double>(item, end);
							if (!forcesMap.ContainsKey(key3))
							{
								forcesMap.Add(key3, internalForce3);
							}
						}
					}
				}
			}
			return forcesMap;
		}

		/// <summary>
		/// Picks the first result class of structureLoading, or the superposition class when there
		/// is none. It reads LCS internal forces for the given members, then chooses
		/// dangerDombiList. For each member, section and chosen combination it stores forces both
		/// in resIF and in resImpulses.
		/// </summary>
		private static void ReadResults(List<IMember1D> memsStructure, IServiceInputParam serviceInputParam, ISubStructureLoading structureLoading, ResultOnMembers resIF, ref IList<CombiDescription> dangerCombiList, IDictionary<int, IList<IDictionary<float, IList<ResultVectorBeam>>>> resImpulses)
		{
			ResultsProvider1DInternalForces reader = new ResultsProvider1DInternalForces(serviceInputParam);
			ResultClassProviderData resultClassProviderData = new ResultClassProviderData(serviceInputParam.StructuralModel);
			IResultClass iResultClass = null;
			if (structureLoading.ResultClasses == null || !structureLoading.ResultClasses.Any())
			{
				iResultClass = resultClassProviderData.GetResultsClass(TypeResultsClass.Superposition);
			}
			else
			{
				iResultClass = structureLoading.ResultClasses.FirstOrDefault();
			}
			// Dangerous combinations are searched for the max and min of N, Qy and Mx only.
			IDangerousCombiSetup dangerousCombiSetup = serviceInputParam.StructuralModel.GetDangerousCombiProvider().CreateDangerousCombiSetup();
			dangerousCombiSetup.Add(DangerousItem.NMax);
			dangerousCombiSetup.Add(DangerousItem.NMin);
			dangerousCombiSetup.Add(DangerousItem.QyMax);
			dangerousCombiSetup.Add(DangerousItem.QyMin);
			dangerousCombiSetup.Add(DangerousItem.MxMax);
			dangerousCombiSetup.Add(DangerousItem.MxMin);
			ResultsSettings resultsSettings = new ResultsSettings
			{
				ResultsSettingsGlobal = new ResultsSettingsGlobal()
			};
			resultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.LCS;
			resultsSettings.ResultsSettingsGlobal.DeformationDirection = DeformationDirection.PGCS;
			foreach (IMember1D item in memsStructure)
			{
				resultsSettings.SelectionItemList.AddItemToSelectionUI(item);
			}
			if (serviceInputParam.ProjectResultManager.GetFirstSolverResultManager() == null)
			{
				return;
			}
			reader.ResultsProvider.ReadResults(resultsSettings);

			// OnlyLinearCombiOrLoadCase returns true when a selected combination is not linear or
			// contains nested combinations. In that case dangerous combinations are used, plus the
			// selected items when critical effects are not evaluated. Otherwise, without critical
			// effects only the selected items are used, and with them dangerous combinations are
			// used.
			if (OnlyLinearCombiOrLoadCase(iResultClass))
			{
				dangerCombiList = serviceInputParam.StructuralModel.GetDangerousCombiProvider().GetDangerousCombinations(serviceInputParam.StructuralModel, reader.ResultsProvider.GetResultsStorage(TypeResults.LocalBar), resultsSettings, resultsSettings.SelectionItemList.List, iResultClass, dangerousCombiSetup);
				if (!iResultClass.EvaluateCriticalEffects)
				{
					ExtendDangerCombiList(serviceInputParam, iResultClass, dangerCombiList);
				}
			}
			else if (!iResultClass.EvaluateCriticalEffects)
			{
				dangerCombiList = new List<CombiDescription>();
				ExtendDangerCombiList(serviceInputParam, iResultClass, dangerCombiList);
			}
			else
			{
				dangerCombiList = serviceInputParam.StructuralModel.GetDangerousCombiProvider().GetDangerousCombinations(serviceInputParam.StructuralModel, reader.ResultsProvider.GetResultsStorage(TypeResults.LocalBar), resultsSettings, resultsSettings.SelectionItemList.List, iResultClass, dangerousCombiSetup);
			}
			// One struct is reused and filled by each GetResultsVal call.
			Member1DInternalForces forces = default;
			foreach (IMember1D mem in memsStructure)
			{
				ResultOnMember resultOnMember = new ResultOnMember(new Member
				{
					Id = mem.Id,
					MemberType = MemberType.Beam
				}, ResultType.Member);
				int numSection = reader.ResultsProvider.GetNumSection(mem);
				for (int num = 0; num < numSection; num++)
				{
					ResultOnSection resultOnSection = new ResultOnSection
					{
						AbsoluteRelative = AbsoluteRelative.Absolute
					};
					// Selects section num of the member by relative position, and GetDx gives the
					// section's position and its FEM element and element position.
					FEMIdent femIdent = new FEMIdent(asrelativepos: true, 0);
					femIdent.Inx = num;
					femIdent.Inx2 = 0;
					FEMIdent ident = femIdent;
					IIdentSection section = null;
					reader.ResultsProvider.GetDx(TypeResults.LocalBar, mem, ident, ref section);
					resultOnSection.Position = section.GetDx();
					// Sections on the same FEM element share one list. For each combination, only
					// the first force vector read at a given element position is kept.
					if (!resImpulses.TryGetValue(section.FemElemId, out var value))
					{
						value = new List<IDictionary<float, IList<ResultVectorBeam>>>();
						resImpulses.Add(section.FemElemId, value);
					}
					// Each element's list of position dictionaries is indexed by combination, in
					// dangerCombiList order. The writer loop later reads item9.Value[caseIndex] with
					// that same index, so both lists must stay in step.
					for (int j = 0; j < dangerCombiList.Count; j++)
					{
						IDictionary<float, IList<ResultVectorBeam>> dictionary = null;
						if (value.Count > j)
						{
							dictionary = value[j];
						}
						else
						{
							dictionary = new Dictionary<float, IList<ResultVectorBeam>>();
							value.Add(dictionary);
						}
						CombiDescription combiDescription = dangerCombiList[j];
						// The combination must be selected in the settings before GetResultsVal
						// reads the section. The by-ref description may come back changed, and its
						// Id labels the stored result.
						reader.ResultsProvider.ResultsSettings.ResultsSettingsGlobal.TypeLoadEvaluation.SelectedCLCCForCalculation = combiDescription;
						reader.ResultsProvider.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.LCS;
						GALVENO.StructModel.Loading.CombiDescription lcCombiDescription = combiDescription;
						reader.GetResultsVal(mem, num, ref lcCombiDescription, ref forces);
						// Results are appended in dangerCombiList order, so index j here is the lc
						// that MemberForces later reads.
						resultOnSection.Results.Add(new ResultOfInternalForces
						{
							Loading = new ResultOfLoading
							{
								Id = lcCombiDescription.Id,
								LoadingType = LoadingType.LoadCase,
								Items = 
								{
									new ResultOfLoadingItem
									{
										Coefficient = 1.0
									}
								}
							},
							N = forces.N,
							Qy = forces.Vy,
							Qz = forces.Vz,
							Mx = forces.Mx,
							My = forces.My,
							Mz = forces.Mz
						});
						if (!dictionary.ContainsKey(section.FemElemPosX))
						{
							dictionary.Add(section.FemElemPosX, new List<ResultVectorBeam>
							{
								new ResultVectorBeam
								{
									x = (float)forces.N,
									y = (float)forces.Vy,
									z = (float)forces.Vz,
									rx = (float)forces.Mx,
									ry = (float)forces.My,
									rz = (float)forces.Mz
								}
							});
						}
					}
					resultOnMember.Results.Add(resultOnSection);
				}
				resIF.Members.Add(resultOnMember);
			}
		}

		/// <summary>
		/// Null gives false. Otherwise it is true when any selected combination input is not
		/// linear, or has an item referring to a combination. Selected load cases never set it.
		/// </summary>
		private static bool OnlyLinearCombiOrLoadCase(IResultClass resultClass)
		{
			if (resultClass == null)
			{
				return false;
			}
			bool result = false;
			foreach (ISelectionItemForResults item in resultClass.Items)
			{
				if(item.LoadItem is ICombiInput)
                {
					var loadItem = item.LoadItem as ICombiInput;

					bool hasNonLinear = loadItem.Items.Any(c => c.Combination != null);
					if (loadItem.TypeLinear_Envelope != TypeLinEnv.Linear || hasNonLinear)
					{
						result = true;
					}
				}
            }
            return result;
        }

		/// <summary>
		/// Appends selected linear combination inputs and load cases that have no entry yet,
		/// matched by CombinationInput id. New ids continue from the largest existing one. Example:
		/// a max of 4 with two new items gives 5 and 6. Load cases are indexed by their order in
		/// the model's load case container.
		/// </summary>
		private static void ExtendDangerCombiList(IServiceInputParam serviceInputParam, IResultClass resultClass, IList<CombiDescription> dangerCombiList)
		{
			IContainer<ILoadCase> container = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>();
			int num = 0;
			IDictionary<int, Tuple<int, ILoadCase>> loadCaseMap = new Dictionary<int, Tuple<int, ILoadCase>>();
			foreach (ILoadCase item in container)
			{
				loadCaseMap.Add(item.Id, new Tuple<int, ILoadCase>(num++, item));
			}
			int combiId = 0;
			if (dangerCombiList.Any())
			{
				combiId = dangerCombiList.Max((CombiDescription c) => c.Id);
			}
			if (resultClass == null)
			{
				return;
			}
			foreach (ISelectionItemForResults item2 in resultClass.Items)
			{
				if (item2.LoadItem is ICombiInput && (item2.LoadItem as ICombiInput).TypeLinear_Envelope == TypeLinEnv.Linear && dangerCombiList.FirstOrDefault((CombiDescription c) => c.CombinationInput.Id == (item2.LoadItem as IModelItem).Id) == null)
				{
					CombiDescription combiDescription = new CombiDescription
					{
						CombinationInput = (item2.LoadItem as IModelItem),
						Description = (item2.LoadItem as ICombiInput).Description
					};
					combiId++;
					combiDescription.Id = combiId;
					AddCombiInputToDangerCombiList(ref combiDescription, loadCaseMap, ref combiId, item2.LoadItem as ICombiInput);
					dangerCombiList.Add(combiDescription);
				}
				if (item2.LoadItem is ILoadCase && dangerCombiList.FirstOrDefault((CombiDescription c) => c.CombinationInput.Id == (item2.LoadItem as IModelItem).Id) == null)
				{
					CombiDescription combiDescription2 = new CombiDescription
					{
						CombinationInput = (item2.LoadItem as IModelItem),
						Description = (item2.LoadItem as ILoadCase).Description
					};
					combiId++;
					combiDescription2.Id = combiId;
					if (loadCaseMap.TryGetValue((item2.LoadItem as ILoadCase).Id, out var value))
					{
						// A load case gets coefficient 1 with its container index. A load case
						// missing from the container gets an empty rule.
						combiDescription2.CombiRule.Add(new CombiCoefficient(1f, value.Item1, value.Item2));
					}
					dangerCombiList.Add(combiDescription2);
				}
			}
		}

		/// <summary>
		/// Flattens a combination into cd's rule. Load case items add their coefficient and
		/// container index. Nested combination items are expanded in place with their own stored
		/// coefficients. A load case that appears twice adds two entries.
		/// </summary>
		private static void AddCombiInputToDangerCombiList(ref CombiDescription cd, IDictionary<int, Tuple<int, ILoadCase>> loadCaseMap, ref int maxId, ICombiInput si)
		{
			for (int i = 0; i < si.Items.Count; i++)
			{
				ICombiItem iCombiItem = si.Items[i];
				if (iCombiItem.CombiItemTypeData == CombiItemType.LoadCase && iCombiItem.LoadCase != null && loadCaseMap.TryGetValue(iCombiItem.LoadCase.Id, out var value))
				{
					cd.CombiRule.Add(new CombiCoefficient((float)iCombiItem.Coeff, value.Item1, value.Item2));
				}
				if (iCombiItem.CombiItemTypeData == CombiItemType.Combination && iCombiItem.Combination != null)
				{
					AddCombiInputToDangerCombiList(ref cd, loadCaseMap, ref maxId, iCombiItem.Combination);
				}
			}
		}

		/// <summary>
		/// Pairs a combination with the load case built for it. In lcdLoadcase, list position
		/// equals the combination index.
		/// </summary>
		private class DangerToLC
		{
			public CombiDescription CombiDescription;

			public IStructureLoadCase Scd;
		}
	}
}
