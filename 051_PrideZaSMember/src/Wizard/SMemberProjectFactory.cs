/*
 * Builds a structural project from wizard data and returns it. When no location info is given it
 * starts an in-memory project from the MPRL manager; otherwise it asks the project factory for
 * one. Inside one write transaction on the model's container storage it fills in, in dependency
 * order: project data, materials and cross-sections; then points, members and design members; then
 * connection points with their connected members, extra connected beams from node topologies,
 * supports and a default load case; and finally connection files. The private helpers turn
 * topology directions into connected-beam records, create cross-sections and pinned supports, and
 * pick the nodes worth modelling. Without location info the supports, loads, connection files and
 * disk output are skipped, and connected beams are drawn shorter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Point3D = CI.Geometry3D.Point3D;
using SyneLin.MPRL;
using SyneLin.WsLibCssService;
using PrideZa.SMember.Wizard.Settings;
using PrideZa.SMember.Wizard.WizardModel;
using SyneLin.OpenModel.Connection;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using CI.Geometry3D;
using SyneLin.BimToConnections.Service;
using GALVENO.Services.Setup;
namespace PrideZa.SMember.Wizard
{
	public class SMemberProjectFactory : ISMemberProjectFactory
	{
		/// <summary>
		/// Distance along the local X axis from the node to each free end of a generated connected
		/// beam, used when the project has a location.
		/// </summary>
		private const double RelMemberLength = 4;

		/// <summary>
		/// The same distance when no location info is given, giving short one-unit stubs.
		/// </summary>
		private const double RelMemberLengthTemp = 1;

		private readonly IMprlManager mprl;

		private readonly IProjectFactory projectFactory;

		private readonly ILibEntityReposFactory entityRepositoryFactory;

		public SMemberProjectFactory(IMprlManager mprl, IProjectFactory ideaProjectFactory, ILibEntityReposFactory entityRepositoryFactory)
		{
			this.mprl = mprl;
			projectFactory = ideaProjectFactory;
			this.entityRepositoryFactory = entityRepositoryFactory;
		}

		/// <summary>
		/// Returns the populated project. The finally block runs on every exit, including
		/// exceptions, so the transaction opened inside the try is ended and project data is
		/// updated even if population fails part way.
		/// </summary>
		public SyneLin.IIdeaProject Create(WizardData data, WizardSettings settings, string sharedSettingsDirectory, ProjectLocationInfo projectLocationInfo = null)
		{
			GALVENO.CountryCode countryCode = data.DesignCode.ToCountryCode();
			// True when no location info is passed; every later "flag" branch uses this to pick
			// the lightweight path without supports, loads, files or mesh saving.
			bool flag = projectLocationInfo == null;
			ISubStructure subStructure;
			// The library repository exists only with location info; otherwise
			// ProjectSettings.Load receives null.
			ILibEntityRepository libEntityRepository = null;
			if (projectLocationInfo != null)
			{
				libEntityRepository = entityRepositoryFactory.Create(projectLocationInfo.LibraryPath, countryCode);
			}
			ProjectSettings projectSettings = new ProjectSettings();
			projectSettings.SetupResultsDir(projectLocationInfo);
			projectSettings.Setup(countryCode);
			projectSettings.Setup(settings.NationalAnnexCode);
			projectSettings.Load(libEntityRepository);
			SyneLin.IdeaProject ideaProject;
			if (flag)
			{
				// The in-memory project gets a new structural model whose database file sits in
				// the project's working directory, set up for the chosen country code.
				ideaProject = mprl.ToIdeaProject();
				ideaProject.SetWorkingDirectory(projectSettings?.ProjectLocationInfo?.ProjectDirectory);
				ideaProject.Setup(projectSettings.LibEntityRepository);
				ideaProject.SetDocumentName(projectSettings.ProjectLocationInfo);
				ideaProject.WithName = projectSettings.ProjectLocationInfo == null;
				string databaseFileName = Path.Combine(ideaProject.ServiceInputParam.WorkingDirectory, CI.Common.DefaultFileNames.StructModelDatabase);
				GALVENO.StructModel.StructuralModel structuralModel = new GALVENO.StructModel.StructuralModel(databaseFileName, mprl, projectSettings.LibEntityRepository, null);
				structuralModel.Setup(projectSettings.CountryCode, mprl);
				ideaProject.ServiceInputParam.StructModel = structuralModel;
			}
			else
			{
				// The factory result is cast to the concrete project class, so an implementation
				// of another type throws InvalidCastException here.
				ideaProject = (SyneLin.IdeaProject)projectFactory.Create(projectSettings);
			}
			try
			{
				GALVENO.StructModel.IStructuralModel structModel = ideaProject.ServiceInputParam.StructModel;
				// All model edits below run inside this write transaction; EndTransaction is
				// called in the finally block.
				structModel.GetContainerStorage().BeginTransaction(CI.DataModel.TransactionType.Write);
				string workingDirectory = ideaProject.ServiceInputParam.WorkingDirectory;
				CI.DataModel.IContainerStorage storage = structModel.GetContainerStorage();
				CI.ProjectData.ProjectDataClassFactory projectDataClassFactory = new CI.ProjectData.ProjectDataClassFactory(storage, projectSettings.CountryCode);
				GALVENO.StructModel.Sync.IMaterialContainerConversionTable rcsTableMaterial = structModel.GetMaterialConversionTable();
				CI.ProjectData.IProjectData pd = projectDataClassFactory.CreateProjectData();
				pd.ProjectDescription = settings.ProjectDescription;
				pd.Name = settings.ProjectName;
				pd.CountryCode = projectSettings.CountryCode;
				SetCodeDependentData(pd.CodeDependentData, projectSettings.CountryCode, settings);
				// Concrete design parameters are applied both for concrete and for an unknown
				// material type.
				if (settings.MaterialType == SyneLin.WsLibCssService.MaterialType.Unknown || settings.MaterialType == SyneLin.WsLibCssService.MaterialType.Concrete)
				{
					SetCodeDependentDataConcrete(projectDataClassFactory.CreateProjectDataConcrete(), settings);
				}
				ideaProject.ServiceInputParam.ProjectData = pd;
				// A ProjectInfo is only created when the project doesn't already carry one, so an
				// existing one keeps its settings.
				if (ideaProject.ProjectInfo == null)
				{
					ProjectInfo projectInfo = new ProjectInfo();
					projectInfo.CountryCode = projectSettings.CountryCode;
					ideaProject.ProjectInfo = projectInfo;
				}
				GALVENO.StructModel.Libraries.Material.IMaterialFactory materialFactory = structModel.MaterialFactory;
				GALVENO.StructModel.Libraries.CrossSection.CssFactory cssFactory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(storage, mprl);
				// Each wizard material is registered in the material conversion table under its
				// wizard id. CreateSMCrossSection passes the same table when building
				// cross-sections, so materials must be added before cross-sections. Only steel and
				// concrete produce a material object.
				foreach (WizardModel.Material value in data.Materials.Values)
				{
					GALVENO.StructModel.Libraries.Material.IMaterial idea = null;
					MaterialMprlData mprlMaterial = value.MaterialData.GetMprlData();
					if (mprlMaterial.MaterialType == SyneLin.WsLibCssService.MaterialType.Steel)
					{
						idea = materialFactory.CreateSteel(value.MaterialData.GetMprlData().Name, value.Id);
					}
					else if (value.MaterialData.GetMprlData().MaterialType == SyneLin.WsLibCssService.MaterialType.Concrete)
					{
						idea = materialFactory.CreateConcrete(value.MaterialData.GetMprlData().Name, value.Id);
					}
					rcsTableMaterial.Add(idea, value.Id);
				}
				// Cross-sections are stored under their wizard ids so that
				// cssContainer.Items[mem.CrossSectionId] finds them when members are built.
				foreach (WizardModel.CrossSection value2 in data.CrossSections.Values)
				{
					AddCrossSectionToSM(cssFactory, value2.CrossSectionData, structModel, value2.Id);
				}
				// Reinforcement material is added only for an explicit concrete setting, not for
				// the unknown type accepted above.
				if (settings.MaterialType == SyneLin.WsLibCssService.MaterialType.Concrete)
				{
					materialFactory.CreateReinforcement(settings.ReinforcementMaterial.GetMprlData().Name);
				}
				CI.DataModel.IContainer<IPoint3D> pointContainer = storage.GetContainer<IPoint3D>();
				CI.DataModel.IContainer<IPointOnLine> pointOnLineContainer = storage.GetContainer<IPointOnLine>();
				// GetValidNodes is a yield iterator, so validNodes is recomputed from data on each
				// of the three enumerations below.
				IEnumerable<WizardModel.Node> validNodes = GetValidNodes(data);
				foreach (WizardModel.Node node in validNodes)
				{
					// A node carrying a MemberId lies on a member, not at a fixed place. It starts
					// as an empty PointOnLine whose parent line and parameter are filled in once
					// that member exists (further down). Other nodes become absolute points. Both
					// keep the node id as their model id.
					if (node.MemberId.HasValue)
					{
						PointOnLine pointOnLine = new PointOnLine();
						pointOnLine.SetId(node.Id);
						pointOnLineContainer.Add(pointOnLine, node.Id);
					}
					else
					{
						Point3D point = new Point3D(node.X, node.Y, node.Z);
						point.SetId(node.Id);
						pointContainer.Add(point, node.Id);
					}
				}
				CI.DataModel.IContainer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> cssContainer = storage.GetContainer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection>();
				StructureItemFactory structItemFactory = new StructureItemFactory(storage);
				GALVENO.Services.Common.CheckMemberFactory checkMemberFactory = new GALVENO.Services.Common.CheckMemberFactory(storage);
				GeomItemFactory3D geomFactory = new GeomItemFactory3D(storage);
				subStructure = structItemFactory.CreateSubStructure();
				foreach (WizardModel.Member mem in data.Members.Values)
				{
					// Members whose begin or end node isn't in the wizard data are skipped.
					if (!data.Nodes.TryGetValue(mem.BeginNodeId, out WizardModel.Node beginNode) || !data.Nodes.TryGetValue(mem.EndNodeId, out WizardModel.Node endNode))
					{
						continue;
					}
					// This fails for nodes that GetValidNodes dropped, since no point was stored
					// for them.
					if (!TryGetPoint(beginNode, pointContainer, pointOnLineContainer, out IPoint3D beginPoint) || !TryGetPoint(endNode, pointContainer, pointOnLineContainer, out IPoint3D endPoint))
					{
						continue;
					}
					ILineSegment3D segment = geomFactory.CreateLineSegment3D(beginPoint, endPoint);
					// Zero-length segments would give no usable direction for the column test
					// below, so such members are skipped.
					if (segment.Length <= 1e-12)
					{
						continue;
					}
					IPolyLine3D polyLine = geomFactory.CreatePolyLine3D();
					polyLine.Add(segment);
					IMember1D member1D = structItemFactory.CreateMember1D(mem.Id);
					IElement1D element = structItemFactory.CreateElement1D();
					// Each member gets one element with the same cross-section at both ends and
					// the whole segment as its geometry.
					GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection = cssContainer.Items[mem.CrossSectionId];
					element.CrossSectionBegin = crossSection;
					element.CrossSectionEnd = crossSection;
					element.Segment = segment;
					member1D.Geometry = polyLine;
					member1D.Elements.Add(element);
					CI.Geometry3D.Vector3D direction = GeomOperation.Subtract(segment.EndPoint, segment.StartPoint);
					CI.Geometry3D.Vector3D axis = direction.Normalize;
					// A member counts as a column when its unit axis has an absolute vertical
					// component above 0.89, that is, within about 27 degrees of vertical. For
					// example, direction (0,0,3) gives 1.0 and becomes a Column; (3,0,1)
					// normalises to a z of about 0.316 and becomes a Beam.
					if (Math.Abs(axis * new CI.Geometry3D.Vector3D(0.0, 0.0, 1.0)) > 0.89)
					{
						member1D.Member1DType = Member1DType.Column;
					}
					else
					{
						member1D.Member1DType = Member1DType.Beam;
					}
					// Nodes that name this member are projected onto its polyline with a 0.0001
					// tolerance. A hit fixes the PointOnLine relative to this line, measured from
					// its start. A node not within tolerance keeps its unset PointOnLine.
					foreach (WizardModel.Node nodeOnMember in validNodes.Where(candidate => candidate.MemberId == mem.Id))
					{
						Point3D point = new Point3D(nodeOnMember.X, nodeOnMember.Y, nodeOnMember.Z);
						double relativePosition = 0.0;
						if (polyLine.IsPointOn(point, out relativePosition, 0.0001))
						{
							IPointOnLine pointOnLine = pointOnLineContainer.Get(nodeOnMember.Id);
							pointOnLine.ParentLine = polyLine;
							pointOnLine.IsRelative = true;
							pointOnLine.FromBegin = true;
							pointOnLine.ParameterRelative = relativePosition;
						}
					}
				}
				CI.DataModel.IContainer<IMember1D> memberContainer = storage.GetContainer<IMember1D>();
				CI.DataModel.IContainer<CI.ProjectData.IMemberData> memberDataContainer = storage.GetContainer<CI.ProjectData.IMemberData>();
				// Each wizard design member collects the members that were actually created; ids
				// that were skipped above drop out, and a design member with none left is not
				// created.
				foreach (WizardModel.DesignMember designMember in data.DesignMembers.Values)
				{
					IMember1D[] members = designMember.MemberIds.Select(memberId =>
					{
						memberContainer.TryGetValue(memberId, out IMember1D foundMember);
						return foundMember;
					}).Where(foundMember => foundMember != null).ToArray();
					if (members.Length == 0)
					{
						continue;
					}
					CI.Common.CheckMember.IDesignMember checkMember = checkMemberFactory.CreateDesignMember(designMember.Id);
					foreach (IMember1D memberItem in members)
					{
						checkMember.Items.Add(memberItem);
					}
					IPolyLine3D geometry;
					// A single member keeps its own geometry. Several members are replaced by one
					// straight segment from the first member's first start point to the last
					// member's last end point. For example, (0,0,0)-(2,0,0) followed by
					// (2,0,0)-(5,0,0) gives (0,0,0)-(5,0,0), so the list order decides the ends.
					if (checkMember.Items.Count == 1)
					{
						geometry = (checkMember.Items[0] as IMember1D).Geometry;
					}
					else
					{
						IPoint3D start = (checkMember.Items[0] as IMember1D).Geometry.GetSegment(0).StartPoint;
						IPoint3D end = (checkMember.Items.Last() as IMember1D).Geometry.Segments.Last().EndPoint;
						ILineSegment3D memberSegment = geomFactory.CreateLineSegment3D(start, end);
						geometry = geomFactory.CreatePolyLine3D();
						geometry.Add(memberSegment);
					}
					IDesignMemberInSubStructure memberInSubStructure = structItemFactory.CreateDesignMemberInSubStructure(designMember.Id);
					memberInSubStructure.DesignMember = checkMember;
					memberInSubStructure.Geometry = geometry;
					CI.ProjectData.IMemberData memberData = null;
					// Member data is assigned only when the first member's first cross-section
					// component is concrete. The first existing beam or column data of the
					// matching type is reused; otherwise one is created and named from a resource
					// text followed by the factory count before it is added. NotSupportedException
					// and NotImplementedException leave the data null, and other exceptions
					// propagate.
					try
					{
						if (checkMember.Items[0] is IMember1D firstMember)
						{
							GALVENO.StructModel.Libraries.Material.IMaterial material = firstMember.Elements[0].CrossSectionBegin.Components.Items[0].Material;
							if (material is GALVENO.StructModel.Libraries.Material.IMatConcrete)
							{
								switch (firstMember.Member1DType)
								{
								case Member1DType.Beam:
									memberData = memberDataContainer.FirstOrDefault(item => item.MemberType == MemberType.Beam);
									if (memberData == null)
									{
										memberData = structModel.MemberDataFactory.CreateBeamData();
										memberData.Name = string.Format("{0} {1}", Properties.Resources.Beam, structModel.MemberDataFactory.Count);
										structModel.MemberDataFactory.Add(memberData);
									}
									break;
								case Member1DType.Column:
									memberData = memberDataContainer.FirstOrDefault(item => item.MemberType == MemberType.Column);
									if (memberData == null)
									{
										memberData = structModel.MemberDataFactory.CreateColumnData();
										memberData.Name = string.Format("{0} {1}", Properties.Resources.Column, structModel.MemberDataFactory.Count);
										structModel.MemberDataFactory.Add(memberData);
									}
									break;
								}
							}
						}
					}
					catch (NotSupportedException)
					{
						memberData = null;
					}
					catch (NotImplementedException)
					{
						memberData = null;
					}
					memberInSubStructure.MemberData = memberData;
					subStructure.Geometry.AddDesignMember(memberInSubStructure);
				}
				// Design members by id, used to map wizard design members to the objects created
				// above.
				IReadOnlyDictionary<int, CI.Common.CheckMember.IDesignMember> designMembers = storage.GetContainer<CI.Common.CheckMember.IDesignMember>().Items;
				// Every valid node becomes a connection point whose id is the point id, which is
				// the node id. That lets the id be compared directly with member begin and end
				// node ids.
				foreach (WizardModel.Node node in validNodes)
				{
					IPoint3D pt;
					if (node.MemberId.HasValue)
					{
						pt = pointOnLineContainer.Get(node.Id);
					}
					else
					{
						pt = pointContainer.Get(node.Id);
					}
					IConnectionPoint connectionPoint = structItemFactory.CreateConnectionPoint((pt as CI.DataModel.IModelItem).GetId());
					connectionPoint.Point = pt;
					connectionPoint.Name = Properties.Resources.ConnectionPointName + connectionPoint.GetId().ToString();
					// Design members attached at this node are those with any member that begins
					// or ends here. Nodes lying on a member also get every design member
					// containing that member.
					List<WizardModel.DesignMember> nodeDesignMembers = data.DesignMembers.Values
						.Where(candidate => candidate.MemberIds
							.Select(memberId => data.Members.Values.First(wizardMember => wizardMember.Id == memberId))
							.Any(wizardMember => wizardMember.BeginNodeId == connectionPoint.GetId() || wizardMember.EndNodeId == connectionPoint.GetId()))
						.ToList();
					if (node.MemberId.HasValue)
					{
						nodeDesignMembers.AddRange(data.DesignMembers.Values.Where(candidate => candidate.MemberIds.Contains(node.MemberId.Value)));
					}
					foreach (WizardModel.DesignMember nodeDesignMember in nodeDesignMembers)
					{
						if (designMembers.TryGetValue(nodeDesignMember.Id, out CI.Common.CheckMember.IDesignMember checkMember))
						{
							GALVENO.StructModel.Structure.SteelStructure.ConnectedMember connectedMember = new GALVENO.StructModel.Structure.SteelStructure.ConnectedMember(connectionPoint);
							connectedMember.Id = checkMember.GetId();
							connectedMember.MemberItem = checkMember;
							// A designed member counts as continuous when the node lies inside it
							// rather than near one of its ends (see IsContinuousMember).
							connectedMember.IsContinuous = IsContinuousMember(checkMember, pt);
							connectedMember.ConnectedMemberType = ConnectedMemberType.Designed;
							connectedMember.Name = checkMember.GetId().ToString();
							connectionPoint.ConnectedMembers.Add(connectedMember);
						}
					}
					// Topology entries are keyed by node id and describe extra beams to generate
					// around this node.
					if (data.Topologies.TryGetValue((pt as CI.DataModel.IModelItem).GetId(), out WizardModel.NodeTopology topology))
					{
						IMember1D nodeMember = null;
						// Finds the first member with an element that starts or ends at this exact
						// point object; the comparison is by reference, since both sides are
						// interface types.
						foreach (IMember1D candidateMember in memberContainer)
						{
							if (candidateMember.Elements.Any(el => el.Segment.StartPoint == pt || el.Segment.EndPoint == pt))
							{
								nodeMember = candidateMember;
								break;
							}
						}
						// New beam ids start one above the largest design member id, or at 1 when
						// there are none. The ref parameter advances the id for each beam added.
						// For example, existing ids {3, 7} give the first new beam id 8 and the
						// next id 9.
						int maxBeamId = designMembers.Keys.DefaultIfEmpty(0).Max() + 1;
						List<WizardModel.ConnectedBeam> connectedBeams = new List<WizardModel.ConnectedBeam>();
						// Each call can add beams for one topology direction; the three calls
						// cover X, Y and Z.
						AddConnectedBeam(topology.DirectionX, topology, connectedBeams, cssContainer, cssFactory, structModel, topology.NodeId, ref maxBeamId);
						AddConnectedBeam(topology.DirectionY, topology, connectedBeams, cssContainer, cssFactory, structModel, topology.NodeId, ref maxBeamId);
						AddConnectedBeam(topology.DirectionZ, topology, connectedBeams, cssContainer, cssFactory, structModel, topology.NodeId, ref maxBeamId);
						foreach (WizardModel.ConnectedBeam beam in connectedBeams)
						{
							// Beams are only built when some member touches this point; otherwise
							// the topology's beams are dropped.
							if (nodeMember == null)
							{
								continue;
							}
							// Both ends start at the node in its local system and are shifted back
							// and forward along local X by the relative length, for example ±4
							// with location info. The system is then rotated by Roll about Z and
							// Alpha about Y, so the transform back to global coordinates points
							// the beam in the requested direction.
							Matrix44 lcs = GeomOperation.GetLCSMatrix(pt);
							IPoint3D localBegin = lcs.TransformToLCS(pt);
							IPoint3D localEnd = lcs.TransformToLCS(pt);
							localBegin.X = localBegin.X - (flag ? RelMemberLengthTemp : RelMemberLength);
							localEnd.X = localEnd.X + (flag ? RelMemberLengthTemp : RelMemberLength);
							lcs.Rotate(beam.Roll, lcs.AxisZ);
							lcs.Rotate(beam.Alpha, lcs.AxisY);
							IPoint3D beginPoint = lcs.TransformToGCS(localBegin);
							IPoint3D endPoint = lcs.TransformToGCS(localEnd);
							geomFactory.AddPoint(beginPoint);
							// The first element always runs from the back end to the node, so the
							// node is the beam's end. A continuous beam gets a second element from
							// the node to the forward end, passing through the node.
							ILineSegment3D beamSegment = geomFactory.CreateLineSegment3D(beginPoint, pt);
							IPolyLine3D beamPolyLine = geomFactory.CreatePolyLine3D();
							beamPolyLine.Add(beamSegment);
							IElement1D beamElement = structItemFactory.CreateElement1D();
							beamElement.Segment = beamSegment;
							GALVENO.StructModel.Libraries.CrossSection.ICrossSection beamCrossSection = cssContainer.Items[beam.CSId];
							beamElement.CrossSectionBegin = beamCrossSection;
							beamElement.CrossSectionEnd = beamCrossSection;
							IMember1D beamMember = structItemFactory.CreateMember1D();
							beamMember.Elements.Add(beamElement);
							if (beam.Continuous)
							{
								geomFactory.AddPoint(endPoint);
								beamSegment = geomFactory.CreateLineSegment3D(pt, endPoint);
								beamPolyLine.Add(beamSegment);
								beamElement = structItemFactory.CreateElement1D();
								beamElement.Segment = beamSegment;
								beamElement.CrossSectionBegin = beamCrossSection;
								beamElement.CrossSectionEnd = beamCrossSection;
								beamMember.Elements.Add(beamElement);
							}
							beamMember.Geometry = beamPolyLine;
							// The generated beam becomes its own design member with the
							// precomputed id and is registered as a connected, not designed,
							// member of the substructure.
							CI.Common.CheckMember.IDesignMember beamDesignMember = checkMemberFactory.CreateDesignMember(beam.BeamID);
							beamDesignMember.AddMember1D(beamMember, storage);
							IDesignMemberInSubStructure beamInSubStructure = structItemFactory.CreateDesignMemberInSubStructure();
							beamInSubStructure.DesignMember = beamDesignMember;
							beamInSubStructure.ConnectedMemberType = ConnectedMemberType.Connected;
							beamInSubStructure.Geometry = beamMember.Geometry;
							subStructure.Geometry.AddConnectedMember(beamInSubStructure);
							GALVENO.StructModel.Structure.SteelStructure.ConnectedMember connectedBeam = new GALVENO.StructModel.Structure.SteelStructure.ConnectedMember(connectionPoint);
							connectedBeam.Id = beam.BeamID;
							connectedBeam.MemberItem = beamDesignMember;
							connectedBeam.IsContinuous = beam.Continuous;
							connectedBeam.ConnectedMemberType = ConnectedMemberType.Connected;
							connectedBeam.Name = beam.BeamID.ToString();
							connectionPoint.ConnectedMembers.Add(connectedBeam);
							// With location info, the free beam ends get pinned supports: the back
							// end always, and the forward end only for continuous beams. Each
							// support is created in both the general and the substructure form,
							// but only the substructure form is added to the geometry.
							if (!flag)
							{
								if (beam.Continuous)
								{
									IStructurePointSupportNode endSupport = CreateSubStructureSupport(structItemFactory, endPoint, lcs);
									CreateSupport(structItemFactory, endPoint, lcs);
									subStructure.Geometry.AddSupport(endSupport);
								}
								IStructurePointSupportNode beginSupport = CreateSubStructureSupport(structItemFactory, beginPoint, lcs);
								CreateSupport(structItemFactory, beginPoint, lcs);
								subStructure.Geometry.AddSupport(beginSupport);
							}
						}
						// When no beam was generated here, a support is added only if exactly one
						// designed member meets the node and it ends here instead of passing
						// through. For example, one end-attached member gives a support, while two
						// members or one continuous member give none.
						if (!connectionPoint.ConnectedMembers.Any(item => item.ConnectedMemberType == ConnectedMemberType.Connected))
						{
							IEnumerable<IConnectedMember> designedMembers = connectionPoint.ConnectedMembers.Where(item => item.ConnectedMemberType == ConnectedMemberType.Designed);
							int count = designedMembers.Count();
							bool addSupport = true;
							if (count > 1 || count == 0)
							{
								addSupport = false;
							}
							else if (designedMembers.First().IsContinuous)
							{
								addSupport = false;
							}
							if (addSupport)
							{
								IStructurePointSupportNode nodeSupport = CreateSubStructureSupport(structItemFactory, connectionPoint.Point, GeomOperation.GetLCSMatrix(connectionPoint.Point));
								CreateSupport(structItemFactory, connectionPoint.Point, GeomOperation.GetLCSMatrix(connectionPoint.Point));
								subStructure.Geometry.AddSupport(nodeSupport);
							}
						}
					}
					// Links the connection point into each substructure entry, designed or
					// connected, whose id matches a connected member's design member.
					foreach (IConnectedMember connected in connectionPoint.ConnectedMembers)
					{
						if (subStructure.Geometry.TryGetDesignMember(connected.MemberItem.GetId(), out IDesignMemberInSubStructure designInSubStructure))
						{
							designInSubStructure.AddConnectionPoint(connectionPoint);
						}
						if (subStructure.Geometry.TryGetConnectedMember(connected.MemberItem.GetId(), out designInSubStructure))
						{
							designInSubStructure.AddConnectionPoint(connectionPoint);
						}
					}
				}
				CI.DataModel.IContainer<IConnectionPoint> connectionPoints = storage.GetContainer<IConnectionPoint>();
				// Distinct removes repeats of the same connected member object across connection
				// points; connectedOnly is lazy and is read during load creation.
				IEnumerable<IConnectedMember> allConnectedMembers = connectionPoints.SelectMany(item => item.ConnectedMembers).Distinct();
				IEnumerable<IConnectedMember> connectedOnly = allConnectedMembers.Where(item => item.ConnectedMemberType == ConnectedMemberType.Connected);
				int counter = 0;
				// Designed and connected members are renamed with their own counters, each
				// starting at 1 in substructure order.
				foreach (IDesignMemberInSubStructure designInSubStructure in subStructure.Geometry.DesignMembers)
				{
					designInSubStructure.DesignMember.Name = Properties.Resources.DesignMemberName + (++counter).ToString();
				}
				counter = 0;
				foreach (IDesignMemberInSubStructure designInSubStructure in subStructure.Geometry.ConnectedMembers)
				{
					designInSubStructure.DesignMember.Name = Properties.Resources.ConnectedMemberName + (++counter).ToString();
				}
				// With location info, load case LC1 gets a uniform line load along the full length
				// (relative 0 to 1) of every designed member, with impulse (0, 0, -30000),
				// eccentricity 0.1 and both borders.
				if (!flag)
				{
					ILoadingItemFactory loadingFactory = structModel.LoadingItemFactory;
					IStructureLoadCase loadCase = loadingFactory.CreateStructureLoadCase();
					loadCase.Name = "LC1";
					foreach (IDesignMemberInSubStructure designInSubStructure in subStructure.Geometry.DesignMembers)
					{
						ILoadOnLine loadOnLine = loadingFactory.CreateLoadOnLine();
						LoadImpulse impulse = new LoadImpulse(0.0, 0.0, -30000.0);
						loadOnLine.ImpulseBegin = impulse;
						loadOnLine.ImpulseEnd = impulse;
						loadOnLine.StartPosition = 0.0;
						loadOnLine.EndPosition = 1.0;
						loadOnLine.Geometry = designInSubStructure.Geometry;
						loadOnLine.Eccentricity = 0.1;
						loadOnLine.Border = Border.Both;
						loadCase.LoadsOnLine.Add(loadOnLine);
					}
					foreach (IDesignMemberInSubStructure connectedInSubStructure in subStructure.Geometry.ConnectedMembers)
					{
						// A generated beam is matched to its connected-member entry by design
						// member reference. A point load is placed at its start, and a continuous
						// beam gets a second one at its far end.
						IConnectedMember connected = connectedOnly.FirstOrDefault(item => item.MemberItem == connectedInSubStructure.DesignMember);
						if (connected != null)
						{
							IMember1D loadedMember = connectedInSubStructure.DesignMember.Items[0] as IMember1D;
							IPointLoadOnLine pointLoad = loadingFactory.CreatePointLoadOnLine();
							pointLoad.Geometry = loadedMember.Geometry;
							pointLoad.RelativePosition = 0.0;
							loadCase.PointLoadsOnLine.Add(pointLoad);
							if (connected.IsContinuous)
							{
								pointLoad = loadingFactory.CreatePointLoadOnLine();
								pointLoad.Geometry = loadedMember.Geometry;
								pointLoad.RelativePosition = 1.0;
								loadCase.PointLoadsOnLine.Add(pointLoad);
							}
						}
					}
					subStructure.Loading.LoadCases.Add(loadCase);
				}
				// Indexes are refreshed after all items are added so the descriptor provider below
				// works on the completed model.
				structModel.GetIndexes().Refresh();
				ConDescriptorProviderSM descriptorProvider = new ConDescriptorProviderSM(ideaProject.ServiceInputParam);
				// CreateDirectory does nothing if the folder already exists.
				string connectionsDirectory = ProjectDataLoader.GetConnectionsDirectory(workingDirectory);
				Directory.CreateDirectory(connectionsDirectory);
				foreach (IConnectionPoint connectionPoint in connectionPoints)
				{
					// The descriptor is read without checking the return value. A missing
					// descriptor leaves the topology code null.
					descriptorProvider.TryGetConnectionDescriptor(connectionPoint.GetId(), out ConnectionDescriptor descriptor, out string descriptorName);
					var connectionTopology = descriptor?.Topology;
					connectionPoint.TopologyCode = connectionTopology?.TopologyCode.ToString();
					subStructure.Geometry.AddConnectionPoint(connectionPoint);
					// Each connection point is tied to a file named after its id. The file is
					// written only with location info, but the relative name is stored either way.
					string connectionFileName = Path.Combine(connectionsDirectory, string.Format("Connection{0}.ideaCon", connectionPoint.GetId()));
					if (!flag)
					{
						CreateConnectionProject(connectionFileName, connectionPoint, ideaProject.ServiceInputParam, sharedSettingsDirectory);
					}
					connectionPoint.ConnectionFileName = PathHelper.GetRelativePath(workingDirectory, connectionFileName);
				}
				storage.GetContainer<IDesignMemberOperations>();
				storage.GetContainer<IPointLoadOnLine>();
				storage.GetContainer<IStructurePointSupportNode>();
				storage.GetContainer<IPointOnLine>();
				storage.GetContainer<IReinforcedDesignMember>();
			}
			finally
			{
				ideaProject.UpdateProjectData();
				ideaProject.ServiceInputParam.StructModel.GetContainerStorage().EndTransaction();
			}
			// Mesh saving and substructure directory setup run only with location info, and only
			// after the transaction has ended.
			if (!flag)
			{
				ProjectDataLoader.SaveProjectMeshesWithGeneratedCompartmentAndCheckFem(projectLocationInfo.ResultsDirectory, projectLocationInfo.MemCompartment, writeFEMWarnings: true);
				string subStructureDirectory = projectLocationInfo.GetSubStructureDirectory(subStructure.GetId());
				ProjectDataLoader.InitSubStructureDirectory(subStructureDirectory);
			}
			return ideaProject;
		}

		/// <summary>
		/// Only Eurocode project data receives the national annex, serviceability and fatigue
		/// safety factor settings; other project data types are left as created.
		/// </summary>
		private static void SetCodeDependentData(object codeDependentData, GALVENO.CountryCode code, WizardSettings settings)
		{
			if (codeDependentData is CI.ProjectData.IProjectDataEc value)
			{
				value.Setup(settings.NationalAnnexCode);
				value.Setup(settings.ServiceabilitySetting);
				value.Setup(settings.SfsForFatigueSetting);
			}
		}

		/// <summary>
		/// The null-conditional call skips setup when the factory returned no concrete project
		/// data.
		/// </summary>
		private static void SetCodeDependentDataConcrete(GALVENO.Services.Concrete.IProjectDataConcrete codeDependentDataConcrete, WizardSettings settings)
		{
			codeDependentDataConcrete?.Setup(settings.ConcreteDesignParameters);
		}

		/// <summary>
		/// Looks a node's point up in the container that matches its kind (point on line or
		/// absolute point) and returns it as an IPoint3D. It returns false when that container
		/// lacks the node id.
		/// </summary>
		private static bool TryGetPoint(WizardModel.Node node, CI.DataModel.IContainer<IPoint3D> pointContainer, CI.DataModel.IContainer<IPointOnLine> pointOnLineContainer, out IPoint3D pt)
		{
			if (node.MemberId.HasValue)
			{
				bool found = pointOnLineContainer.TryGetValue(node.Id, out IPointOnLine point);
				pt = point;
				return found;
			}
			return pointContainer.TryGetValue(node.Id, out pt);
		}

		/// <summary>
		/// Writes one connection project for a single connection point. FileMode.Create replaces
		/// any existing file. The bytes come from converting the point's node into a connection
		/// model, using stiff connections, no moment interaction check and the point's topology
		/// code.
		/// </summary>
		internal static void CreateConnectionProject(string connectionFileName, IConnectionPoint cp, GALVENO.Services.Common.IServiceInputParam serviceInputParam, string sharedSettingsDirectory)
		{
			using (FileStream fileStream = File.Open(connectionFileName, FileMode.Create, FileAccess.Write))
			{
				IdeaConImportSettings settings = new IdeaConImportSettings();
				settings.StifferConnections = true;
				settings.MomentInteractionCheck = false;
				settings.TopologyCode = cp.TopologyCode;
				ConDescriptorProviderSM provider = new ConDescriptorProviderSM(serviceInputParam);
				ConProjFactory connProjFactory = new ConProjFactory(serviceInputParam, provider);
				List<int> nodeIDs = new List<int> { cp.GetId() };
				byte[] array = connProjFactory.feToIdea(nodeIDs, settings).ToConFileContent(sharedSettingsDirectory);
				fileStream.Write(array, 0, array.Length);
			}
		}

		/// <summary>
		/// The connection point's relative position along the design member line must lie strictly
		/// between 0.002 and 0.998. For example, 0.5 returns true, while 0.001 or 0.999 count as
		/// member ends and return false.
		/// </summary>
		internal static bool IsContinuousMember(CI.Common.CheckMember.IDesignMember dm, IPoint3D connectionPoint)
		{
			var memberLine = dm.GetMemberLine();
			double begRatioOnMember = memberLine.GetBegRatioOnMember(connectionPoint, relative: true);
			if (begRatioOnMember > 0.002 && begRatioOnMember < 0.998)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Turns one topology direction into connected-beam records using the direction's
		/// cross-section data. It reuses a cross-section with the same unique name, or adds the
		/// data as a new one. Each record takes the next id from myMaxBeamID, which is advanced.
		/// </summary>
		private static void AddConnectedBeam(Direction dir, WizardModel.NodeTopology topo, List<WizardModel.ConnectedBeam> connectedBeams, CI.DataModel.IContainer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> cssContainer, GALVENO.StructModel.Libraries.CrossSection.CssFactory cssFactory, GALVENO.StructModel.IStructuralModel structModel, int nodeID, ref int myMaxBeamID)
		{
			double angleZaxis = 0.0;
			double angleXaxis = 0.0;
			CrossSectionData css = null;
			bool hasDirection = false;
			bool continuous = false;
			// Plain, minus and continuous directions give the first beam. Its roll is 0 for X and
			// pi/2 for Y, and Z uses an alpha of 3pi/2. Only the continuous variants mark it
			// continuous.
			switch (dir)
			{
			case Direction.X:
			case Direction.Xminus:
			case Direction.Xcont:
				angleZaxis = 0.0;
				css = topo.CssDataXplus;
				hasDirection = true;
				continuous = dir == Direction.Xcont;
				break;
			case Direction.Y:
			case Direction.Yminus:
			case Direction.Ycont:
				angleZaxis = Math.PI / 2.0;
				css = topo.CssDataYplus;
				hasDirection = true;
				continuous = dir == Direction.Ycont;
				break;
			case Direction.Z:
			case Direction.Zminus:
			case Direction.Zcont:
				angleXaxis = Math.PI * 3.0 / 2.0;
				css = topo.CssDataZplus;
				hasDirection = true;
				continuous = dir == Direction.Zcont;
				break;
			}
			if (hasDirection)
			{
				int csId = -1;
				GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection = Enumerable.FirstOrDefault(cssContainer, (GALVENO.StructModel.Libraries.CrossSection.ICrossSection cs) => string.Equals(cs.UniqueName, css.UniqueName));
				csId = ((crossSection == null) ? AddCrossSectionToSM(cssFactory, css, structModel, css.GetId()) : crossSection.GetId());
				WizardModel.ConnectedBeam item = new WizardModel.ConnectedBeam
				{
					Id = $"ConnectedBeam{myMaxBeamID}",
					BeamID = myMaxBeamID,
					Alpha = angleXaxis,
					Roll = angleZaxis,
					NodeID = nodeID,
					CSId = csId,
					Continuous = continuous
				};
				myMaxBeamID++;
				connectedBeams.Add(item);
			}
			// The angles are reset so the second switch's beam doesn't inherit the first beam's
			// rotation; css keeps its value.
			angleZaxis = 0.0;
			angleXaxis = 0.0;
			hasDirection = false;
			// Plain and plus directions select the opposite side: roll pi for X, roll 3pi/2 for Y,
			// alpha pi/2 for Z. The continuous flag is left at its default.
			switch (dir)
			{
			case Direction.X:
			case Direction.Xplus:
				angleZaxis = Math.PI;
				css = topo.CssDataXplus;
				flag = true;
				break;
			case Direction.Y:
			case Direction.Yplus:
				angleZaxis = Math.PI * 3.0 / 2.0;
				css = topo.CssDataYplus;
				flag = true;
				break;
			case Direction.Z:
			case Direction.Zplus:
				angleXaxis = Math.PI / 2.0;
				css = topo.CssDataZplus;
				flag = true;
				break;
			}
			if (flag)
			{
				int csId2 = -1;
				GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection2 = Enumerable.FirstOrDefault(cssContainer, (GALVENO.StructModel.Libraries.CrossSection.ICrossSection cs) => string.Equals(cs.UniqueName, css.UniqueName));
				csId2 = ((crossSection2 == null) ? AddCrossSectionToSM(cssFactory, css, structModel, css.GetId()) : crossSection2.GetId());
				WizardModel.ConnectedBeam item2 = new WizardModel.ConnectedBeam
				{
					Id = $"ConnectedBeam{myMaxBeamID}",
					BeamID = myMaxBeamID,
					Alpha = angleXaxis,
					Roll = angleZaxis,
					NodeID = nodeID,
					CSId = csId2
				};
				myMaxBeamID++;
				connectedBeams.Add(item2);
			}
		}

		/// <summary>
		/// Builds the cross-section and adds it to the model. An id of 0 lets the factory assign an
		/// id; any other id is used as given. The returned id is the one the cross-section ends up
		/// with.
		/// </summary>
		private static int AddCrossSectionToSM(GALVENO.StructModel.Libraries.CrossSection.CssFactory cssFactory, CrossSectionData css, GALVENO.StructModel.IStructuralModel sm, int id)
		{
			GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection = CreateSMCrossSection(new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null, cssFactory.Rcs), sm, css, id);
			if (id == 0)
			{
				cssFactory.AddCrossSectionToSM(crossSection);
			}
			else
			{
				cssFactory.AddCrossSectionToSM(crossSection, id);
			}
			return crossSection.GetId();
		}

		/// <summary>
		/// Returns null when the data has no library properties. The created cross-section's
		/// display name is the description, or the plain name when the description is null or
		/// empty. Characteristics are recomputed after naming.
		/// </summary>
		private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateSMCrossSection(GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, GALVENO.StructModel.IStructuralModel sm, CrossSectionData data, int id)
		{
			SyneLin.WsLib.LibItemData cssProperties = data.GetCssProperties();
			if (cssProperties == null)
			{
				return null;
			}
			GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection = data.GetItemTypeFullName().ParseResourceId().CreateCrossSection(cssProperties, cssFactory, sm.GetMaterialConversionTable(), id);
			crossSection.UniqueName = data.UniqueName;
			string description = data.Description;
			if (string.IsNullOrEmpty(description))
			{
				crossSection.Name = data.Name;
			}
			else
			{
				crossSection.Name = description;
			}
			crossSection.UpdateCharacteristics();
			return crossSection;
		}

		/// <summary>
		/// Creates a substructure support at the point, oriented by the axes of the given local
		/// system and pinned by SetSupportRestriction.
		/// </summary>
		private static IStructurePointSupportNode CreateSubStructureSupport(StructureItemFactory structItemFact, IPoint3D begNode, Matrix44 lcs)
		{
			IStructurePointSupportNode structurePointSupportNode = structItemFact.CreateStructurePointSupportNode();
			structurePointSupportNode.SetPosition(begNode);
			structurePointSupportNode.SetSupportDirection(new CoordSystemByVector(lcs.AxisX, lcs.AxisY, lcs.AxisZ));
			SetSupportRestriction(structurePointSupportNode as ISupportGeneral);
			return structurePointSupportNode;
		}

		/// <summary>
		/// Same position, orientation and restraint as CreateSubStructureSupport, but as a general
		/// point support node.
		/// </summary>
		private static IPointSupportNode CreateSupport(StructureItemFactory structItemFact, IPoint3D begNode, Matrix44 lcs)
		{
			IPointSupportNode pointSupportNode = structItemFact.CreatePointSupportNode();
			pointSupportNode.SetPosition(begNode);
			pointSupportNode.SetSupportDirection(new CoordSystemByVector(lcs.AxisX, lcs.AxisY, lcs.AxisZ));
			SetSupportRestriction(pointSupportNode as ISupportGeneral);
			return pointSupportNode;
		}

		/// <summary>
		/// First keeps members whose two nodes both exist and whose length isn't zero within 0.001.
		/// It then yields, in node order, each node that is an endpoint of such a member whose
		/// begin and end ids are both positive. Nodes that only lie along a member are not yielded
		/// on that account.
		/// </summary>
		private static IEnumerable<WizardModel.Node> GetValidNodes(WizardData data)
		{
			List<WizardModel.Member> members = new List<WizardModel.Member>();
			foreach (WizardModel.Member member in data.Members.Values)
			{
				if (data.Nodes.TryGetValue(member.BeginNodeId, out WizardModel.Node beginNode) && data.Nodes.TryGetValue(member.EndNodeId, out WizardModel.Node endNode))
				{
					System.Windows.Media.Media3D.Point3D beginPoint = new System.Windows.Media.Media3D.Point3D(beginNode.X, beginNode.Y, beginNode.Z);
					System.Windows.Media.Media3D.Vector3D vector = new System.Windows.Media.Media3D.Point3D(endNode.X, endNode.Y, endNode.Z) - beginPoint;
					if (!vector.Length.IsZero(0.001))
					{
						members.Add(member);
					}
				}
			}
			foreach (WizardModel.Node item in data.Nodes.Values)
			{
				if (members.Any((WizardModel.Member m) => (m.BeginNodeId == item.Id || m.EndNodeId == item.Id) && m.BeginNodeId > 0 && m.EndNodeId > 0))
				{
					yield return item;
				}
			}
		}

		/// <summary>
		/// All three rotations are free and all three translations fixed, giving a pinned support.
		/// </summary>
		private static void SetSupportRestriction(ISupportGeneral support)
		{
			support.RotationX = support.RotationY = support.RotationZ = SupportTypeInDirrection.Nothing;
			support.TranslationX = support.TranslationY = support.TranslationZ = SupportTypeInDirrection.Fixed;
		}
	}
}
