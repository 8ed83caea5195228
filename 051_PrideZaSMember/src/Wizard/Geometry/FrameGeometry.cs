namespace PrideZa.SMember.Wizard.Geometry;

using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLibCssService;
using PrideZa.SMember.Wizard.WizardModel;
using Model = WizardModel.Model;

/// <summary>
/// Geometry creator of frames.
/// </summary>
/// <seealso cref="GeomBuilder" />
public class FrameGeometry : GeomBuilder
{
	/// <summary>
	/// Initializes a new instance of the <see cref="FrameGeometry" /> class.
	/// </summary>
	public FrameGeometry(MaterialType projectType)
	{
		this.DisplayName = "Frame from CO";
		this.GeomPicturePath = "Frame from CO";
		this.GeomPictureDisablePath = projectType == MaterialType.Steel ? new Uri(Page.UpdateDirectory(9440)) :
						new Uri(Page.UpdateDirectory(9740));

		// The collections are created once and handed out as parameter defaults, so edits to them
		// are read back by BuildGeometry.
		this.Nodes = new System.Collections.ObjectModel.ObservableCollection<Node>();
		this.Members = new System.Collections.ObjectModel.ObservableCollection<Member>();
		this.BuildDefaultGeometry();
	}

	/// <summary>
	/// Gets the members.
	/// </summary>
	/// <value>
	/// The members.
	/// </value>
	internal System.Collections.ObjectModel.ObservableCollection<Member> Members { get; }

	/// <summary>
	/// Gets the items.
	/// </summary>
	/// <value>
	/// The items.
	/// </value>
	internal System.Collections.ObjectModel.ObservableCollection<Node> Nodes { get; }

	/// <summary>
	/// Creates model with information about all geometry construction elements.
	/// </summary>
	/// <param name="parameters">The parameters.</param>
	/// <returns>
	/// The member with geometry information.
	/// </returns>
	public override WizardData BuildGeometry(WizardParameters parameters)
	{
		// Ids must be assigned before the dictionaries are built; with several items still at id
		// 0, ToDictionary would throw on duplicate keys.
		SetId(this.Nodes);
		SetId(this.Members);
		SetCss(this.Members);

		var data = new WizardData
		{
			Nodes = this.Nodes.ToDictionary(i => i.EntityId, i => i),

			Members = this.Members.ToDictionary(i => i.EntityId, i => i),
			DesignMembers = this.Members.Select(i =>
			{
				var dm = new DesignMember() { EntityId = i.EntityId };

				var members = new System.Collections.Generic.List<int>();
				members.Add(i.EntityId);
				dm.MemberIds = members;
				return dm;
			}).ToDictionary(i => i.EntityId, i => i),
		};

		this.TryFindIntermediateNodes(data);

		return data;
	}

	public override WizardParameters GetParameters()
	{
		WizardParameters parameters = new WizardParameters();

		WizardParameter column = new WizardParameter
		{
			Group = Page.UpdateDirectory(9597),
			Name = Page.UpdateDirectory(9586),
			Unit = Page.UpdateDirectory(8486),
			DefaultValue = this.Nodes,
		};
		parameters.Add(Page.UpdateDirectory(9586), column);

		WizardParameter length = new WizardParameter
		{
			Group = Page.UpdateDirectory(9597),
			Name = Page.UpdateDirectory(9714),
			DefaultValue = this.Members,
		};
		parameters.Add(Page.UpdateDirectory(9714), length);

		return parameters;
	}

	/// <summary>
	/// Update topology of member as an service operation. The operation is called every time when the parameters are changed.
	/// </summary>
	/// <param name="wdata">WizardModel data.</param>
	public override void UpdateTopology(WizardData wdata)
	{
	}

	private static void SetCss(System.Collections.ObjectModel.ObservableCollection<Member> members)
	{
		foreach (var member in members)
		{
			member.CssId = 1;
		}
	}

	private static void SetId<T>(System.Collections.ObjectModel.ObservableCollection<T> items)
		  where T : Model
	{
		// New ids start above the current maximum, so existing ids are kept. Nodes with ids 0, 3,
		// 0 become 4, 3, 5.
		int startId = items.Select(i => i.EntityId).DefaultIfEmpty(0).Max() + 1;
		foreach (var item in items)
		{
			if (item.EntityId == 0)
			{
				item.EntityId = startId;
				startId++;
			}
		}
	}

	private void BuildDefaultGeometry()
	{
		this.Nodes.Add(new Node
		{
			X = 0,
			Y = 0,
			Z = 0,
		});

		this.Nodes.Add(new Node
		{
			X = 8,
			Y = 0,
			Z = 0,
		});

		// Refers to nodes 1 and 2 before they carry ids; SetId gives the two default nodes exactly
		// those ids on the first build.
		this.Members.Add(new Member
		{
			NodeRefId = 1,
			NodeEndId = 2,
		});
	}

	/// <summary>
	/// Tries the find intermediate nodes.
	/// </summary>
	/// <param name="data">The data.</param>
	private void TryFindIntermediateNodes(WizardData data)
	{
		// update centerlines
		Dictionary<int, LineSegment3D> memberCenterLines = new Dictionary<int, LineSegment3D>(data.Members.Count);

		foreach (var member in data.Members.Values)
		{
			// Members whose end nodes are absent get no centre line and cannot hold intermediate
			// nodes.
			if (!data.Nodes.TryGetValue(member.NodeRefId, out var startNode) || !data.Nodes.TryGetValue(member.NodeEndId, out var endNode))
			{
				continue;
			}

			var startPoint = new Point3D(startNode.X, startNode.Y, startNode.Z);
			var endPoint = new Point3D(endNode.X, endNode.Y, endNode.Z);
			memberCenterLines.Add(member.EntityId, new LineSegment3D(startPoint, endPoint));
		}

		double distance = 0;
		foreach (var node in data.Nodes.Values)
		{
			// Cleared first so a node that moved off a line loses its old segment.
			node.Segment = null;
			Point3D nodePoint = new Point3D(node.X, node.Y, node.Z);
			foreach (var memberLine in memberCenterLines)
			{
				// if node on member center line, set member into node segment property
				if (memberLine.Value.Distance(nodePoint, out distance, 0.002, 0.0001, false) 
				    && distance > 0.002 && distance < 0.998)
				{
					node.Segment = memberLine.Key;
					break;
				}
			}
		}
	}
}
