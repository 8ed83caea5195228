using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RobotOM;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.OpenModel.Result;

namespace RobotToIdeaOpenModelBase
{
	/// <summary>
	/// The part of the Robot → open model link that its two pieces call: the project it reads, the
	/// settings, the conversion table, the nodes, bars and sections taken on demand, the node-on-bar
	/// test of the connections, and the bar forces of the load cases.
	/// </summary>
	public partial class RobotToIOM
	{
		/// <summary>Robot's relative positions along a bar at which its forces are read.</summary>
		static readonly double[] ResultPositions = { 0.0, 0.5, 1.0 };

		/// <summary>A node lies on a bar where it is nearer to the bar's line than this (in metres).</summary>
		const double NodeOnBarTolerance = 1e-3;

		IIOMSettings structuralSettings;

		public Dictionary<int, Point3D> myPoint3D = new Dictionary<int, Point3D>();
		public Dictionary<int, MemberHelp> myDictMemberHelp = new Dictionary<int, MemberHelp>();
		public IDictionary<long, CrossSection> dictCrossSectionParameter = new Dictionary<long, CrossSection>();
		public ConversionTable myConversionTable = new ConversionTable();

		public RobotToIOM(RobotProject robotProject)
		{
			RobotProject = robotProject;
		}

		public RobotProject RobotProject { get; set; }

		public BackgroundWorker Worker { get; set; }

		public IDictionary<string, IList<Guid>> NonConformity { get; set; }

		/// <summary>
		/// Reads Robot's materials, and the selected bars with their sections, into the open model.
		/// </summary>
		public void CreateIDEAOpenModel(IIOMSettings structuralSettings, ref OpenModel openStructModel, ref OpenMessages openMessages)
		{
			this.structuralSettings = structuralSettings;
			if (openStructModel == null)
				openStructModel = new OpenModel();
			if (openMessages == null)
				openMessages = new OpenMessages();
			openStructModel.OriginSettings = new OriginSettings()
			{
				CountryCode = structuralSettings.CountryCode,
				CrossSectionConversionTable = CrossSectionConversionTable.IDEATechnical,
				DateOfCreate = DateTime.Now,
				ProjectName = structuralSettings.FileName
			};
			myPoint3D.Clear();
			myDictMemberHelp.Clear();
			dictCrossSectionParameter.Clear();

			AddMaterialsToOpenModel(RobotProject, openStructModel, openMessages);
			IRobotCollection bars = GetSelectedBars();
			for (int i = 1; i <= bars.Count; i++)
				AddCrossSection(openStructModel, openMessages, (IRobotBar)bars.Get(i));
			AddMembersToOpenModel(RobotProject, openStructModel);
		}

		/// <summary>The bars selected in Robot, read from 1 to Count.</summary>
		IRobotCollection GetSelectedBars()
		{
			RobotSelection selection = RobotProject.Structure.Selections.Get(IRobotObjectType.I_OT_BAR);
			return RobotProject.Structure.Bars.GetMany(selection);
		}

		/// <summary>A Robot node as a point of the open model (its id is the node's number), added once.</summary>
		Point3D AddNodeToOpenModel(int nodeNumber, RobotProject robotProject, OpenModel openStructModel)
		{
			Point3D point;
			if (!myPoint3D.TryGetValue(nodeNumber, out point))
			{
				IRobotNode node = (IRobotNode)robotProject.Structure.Nodes.Get(nodeNumber);
				if (node == null)
					throw new ArgumentException("Robot has no node " + nodeNumber + ".", nameof(nodeNumber));
				point = new Point3D() { Id = nodeNumber, Name = nodeNumber.ToString(), X = node.X, Y = node.Y, Z = node.Z };
				myPoint3D.Add(nodeNumber, point);
			}
			if (!openStructModel.Point3D.Contains(point))
				openStructModel.AddObject(point);
			return point;
		}

		/// <summary>
		/// The section of a bar, added once per section label (its id is the label's unique id) with
		/// the bar's material; null for a bar without a section.
		/// </summary>
		CrossSection AddCrossSection(OpenModel openStructModel, OpenMessages openMessages, IRobotBar bar)
		{
			IRobotLabel section = bar.HasLabel(IRobotLabelType.I_LT_BAR_SECTION) != 0 ? bar.GetLabel(IRobotLabelType.I_LT_BAR_SECTION) : null;
			if (section == null)
				return null;
			CrossSection css;
			if (dictCrossSectionParameter.TryGetValue(section.UniqueId, out css))
				return css;

			IRobotLabel material = bar.HasLabel(IRobotLabelType.I_LT_BAR_MATERIAL) != 0 ? bar.GetLabel(IRobotLabelType.I_LT_BAR_MATERIAL) : null;
			CrossSectionParameter parameter = new CrossSectionParameter()
			{
				Id = section.UniqueId,
				Name = section.Name,
				CrossSectionType = CrossSectionType.UniqueName,
				Material = new ReferenceElement(GetMaterial(openStructModel, openMessages, material?.Name ?? string.Empty))
			};
			parameter.Parameters.Add(new ParameterString() { Name = "UniqueName", Value = section.Name });
			dictCrossSectionParameter[section.UniqueId] = parameter;
			openStructModel.AddObject(parameter);
			return parameter;
		}

		/// <summary>
		/// A Robot bar as a member of one element on a line between its nodes, added once (its id
		/// comes from the conversion table); with its section when withCrossSection is set.
		/// </summary>
		Member1D AddBar(RobotProject robotProject, OpenModel openStructModel, OpenMessages openMessages, IRobotBar bar, bool withCrossSection)
		{
			int id = myConversionTable.TableMembers.MapId(bar.UniqueId);
			Member1D member = openStructModel.Member1D.FirstOrDefault(m => m.Id == id);
			if (member != null)
				return member;

			Point3D start = AddNodeToOpenModel(bar.StartNode, robotProject, openStructModel);
			Point3D end = AddNodeToOpenModel(bar.EndNode, robotProject, openStructModel);
			double x1, x2, x3, y1, y2, y3, z1, z2, z3;
			bar.GetLocalMtx(out x1, out x2, out x3, out y1, out y2, out y3, out z1, out z2, out z3);
			LineSegment3D line = new LineSegment3D()
			{
				Id = id,
				StartPoint = new ReferenceElement(start),
				EndPoint = new ReferenceElement(end),
				LocalCoordinateSystem = new CoordSystemByVector()
				{
					VecX = new Vector3D() { X = x1, Y = x2, Z = x3 },
					VecY = new Vector3D() { X = y1, Y = y2, Z = y3 },
					VecZ = new Vector3D() { X = z1, Y = z2, Z = z3 }
				}
			};
			PolyLine3D polyLine = new PolyLine3D() { Id = id };
			polyLine.Segments.Add(new ReferenceElement(line));
			openStructModel.AddObject(line);
			openStructModel.AddObject(polyLine);

			Element1D element = new Element1D() { Id = id, Name = bar.Name, Segment = new ReferenceElement(line) };
			CrossSection css = withCrossSection ? AddCrossSection(openStructModel, openMessages, bar) : null;
			if (css != null)
			{
				element.CrossSectionBegin = new ReferenceElement(css);
				element.CrossSectionEnd = new ReferenceElement(css);
			}
			openStructModel.AddObject(element);

			member = new Member1D() { Id = id, Name = bar.Name.Length > 0 ? bar.Name : "B" + bar.Number };
			member.Elements1D.Add(new ReferenceElement(element));
			openStructModel.AddObject(member);
			return member;
		}

		SegmentBIMInfo CreateSegmentInfo(RobotProject robotProject, int barNumber)
		{
			IRobotBar bar = (IRobotBar)robotProject.Structure.Bars.Get(barNumber);
			return new SegmentBIMInfo()
			{
				BarNumber = barNumber,
				Start = (IRobotNode)robotProject.Structure.Nodes.Get(bar.StartNode),
				End = (IRobotNode)robotProject.Structure.Nodes.Get(bar.EndNode)
			};
		}

		/// <summary>Whether the node lies on one of the segments, between its ends; found is that segment.</summary>
		bool IsPointOnRealMember(RobotProject robotProject, List<SegmentBIMInfo> segments, int nodeNumber, ref SegmentBIMInfo found)
		{
			IRobotNode node = (IRobotNode)robotProject.Structure.Nodes.Get(nodeNumber);
			foreach (SegmentBIMInfo segment in segments)
			{
				double dx = segment.End.X - segment.Start.X, dy = segment.End.Y - segment.Start.Y, dz = segment.End.Z - segment.Start.Z;
				double px = node.X - segment.Start.X, py = node.Y - segment.Start.Y, pz = node.Z - segment.Start.Z;
				double lengthSquared = dx * dx + dy * dy + dz * dz;
				if (lengthSquared == 0)
					continue;
				double t = (px * dx + py * dy + pz * dz) / lengthSquared;
				double ex = px - t * dx, ey = py - t * dy, ez = pz - t * dz;
				double length = Math.Sqrt(lengthSquared);
				if (t * length >= -NodeOnBarTolerance && (t - 1) * length <= NodeOnBarTolerance && Math.Sqrt(ex * ex + ey * ey + ez * ez) <= NodeOnBarTolerance)
				{
					found = segment;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The forces of each member's bar in the Robot load cases, at the start, middle and end,
		/// where Robot has results: one set of results, where a member's station holds the forces of
		/// each case, as the other links hand them on and the results' reader takes them.
		/// </summary>
		void FillInternalForces(RobotProject robotProject, OpenModel openStructModel, OpenModelResult openStructModelR)
		{
			ResultOnMembers onMembers = new ResultOnMembers();
			foreach (MemberHelp help in myDictMemberHelp.Values)
			{
				ResultOnMember onMember = new ResultOnMember(new Member() { Id = help.IDEA_Id, MemberType = MemberType.Member1D }, ResultType.InternalForces);
				foreach (double position in ResultPositions)
				{
					ResultOnSection section = new ResultOnSection() { Position = position, AbsoluteRelative = AbsoluteRelative.Relative };
					foreach (RobotCase loadCase in robotProject.Structure.Cases.Cases)
					{
						IRobotBarForceData forces = robotProject.Structure.Results.BarForces(help.Number, loadCase.Number, position);
						if (forces == null)
							continue;
						ResultOfLoading loading = new ResultOfLoading() { Id = loadCase.Number, LoadingType = LoadingType.LoadCase };
						loading.Items.Add(new ResultOfLoadingItem() { Coefficient = 1.0 });
						// Robot's forces act on the section's negative face (FX is positive in compression):
						// N, Mx and Mz change sign, as the Revit importer turns the same program's results.
						section.Results.Add(new ResultOfInternalForces() { Loading = loading, N = -forces.FX, Qy = forces.FY, Qz = forces.FZ, Mx = -forces.MX, My = forces.MY, Mz = -forces.MZ });
					}
					if (section.Results.Count > 0)
						onMember.Results.Add(section);
				}
				if (onMember.Results.Count > 0)
					onMembers.Members.Add(onMember);
			}
			if (onMembers.Members.Count > 0)
				openStructModelR.ResultOnMembers.Add(onMembers);
		}
	}
}
