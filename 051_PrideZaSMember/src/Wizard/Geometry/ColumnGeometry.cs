namespace PrideZa.SMember.Wizard.Geometry;

using System;
using System.Linq;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLibCssService;
using PrideZa.BimApi;
using PrideZa.SMember.Wizard.WizardModel;
using Model = WizardModel.Model;

/// <summary>
/// Geometry creator of columns.
/// </summary>
/// <seealso cref="GeomBuilder" />
public class ColumnGeometry : GeomBuilder
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ColumnGeometry" /> class.
	/// </summary>
	/// <param name="projectType">Project material type. </param>
	public ColumnGeometry(MaterialType projectType)
	{
		this.DisplayName = "Columns";
		this.GeomPicturePath = "Columns";
		this.GeomPictureDisablePath = projectType != MaterialType.Steel ? new Uri(Page.UpdateDirectory(8957)) :
						new Uri(Page.UpdateDirectory(9117));
	}

	/// <summary>
	/// Creates model with information about all geometry construction elements.
	/// </summary>
	/// <param name="parameters">The parameters.</param>
	/// <returns>
	/// The member with geometry information.
	/// </returns>
	public override WizardData BuildGeometry(WizardParameters parameters)
	{
		var result = new WizardData
		{
			// specify main direction
			MainMemberDirection = Direction.Z,
		};

		// Get create parameters
		var inputParameter = parameters[Page.UpdateDirectory(8475)].Value as NumberGroups;

		// Running height; each new node sits one segment length above the previous one.
		double startPos = 0;

		// Calculate geometry
		var domainStart = new DesignMember { EntityId = 1 };
		result.DesignMembers.Add(1, domainStart);

		var node1 = new Node();
		node1.X = 0;
		node1.Y = 0;
		node1.Z = startPos;
		node1.EntityId = 1;
		result.Nodes.Add(1, node1);

		int segment = 2;
		// Only the first group is read; each entry adds Count segments of length Value stacked
		// upward. With the default 5, 5 this gives nodes at Z = 0, 5, 10 and members 1→2, 2→3.
		foreach (ValueCount count in inputParameter.First())
		{
			for (int i = 0; i < count.Count; i++)
			{
				var node = new Node();
				node.X = 0;
				node.Y = 0;
				node.Z = startPos + count.Value;
				node.EntityId = segment;

				result.Nodes.Add(segment, node);
				startPos += count.Value;

				// Member ids share the key of their end node, so ids start at 2 and each member
				// runs from the previous node to this one.
				var segMember = new Member { EntityId = segment, CssId = 1, NodeRefId = segment - 1, NodeEndId = segment };
				result.Members.Add(segment, segMember);

				// Every segment joins the single design member 1, so the stacked column is
				// designed as one piece.
				domainStart.MemberIds.Add(segment);
				segment++;
			}
		}

		return result;
	}

	/// <summary>
	/// Update topology of member as an service operation. The operation is called every time when the parameters are changed.
	/// </summary>
	/// <param name="wdata">WizardModel data.</param>
	public override void UpdateTopology(WizardData wdata)
	{
		// With a single node there is no top to restrain; otherwise the highest node id, which is
		// the top node, is restrained in X and Y.
		if (wdata.Nodes.Keys.Count > 1)
		{
			wdata.Topologies.Get(wdata.Nodes.Keys.Max()).SetEndRestrainment(Direction.X);
			wdata.Topologies.Get(wdata.Nodes.Keys.Max()).SetEndRestrainment(Direction.Y);
		}
	}

	public override WizardParameters GetParameters()
	{
		WizardParameters parameters = new WizardParameters();

		WizardParameter column = new WizardParameter
		{
			Group = Page.UpdateDirectory(8475),
			Name = Page.UpdateDirectory(8475),
			Description = Page.UpdateDirectory(8475),
			DefaultValue = new NumberGroups(new double[] { 5, 5 }),
			Unit = Page.UpdateDirectory(8486),
		};
		parameters.Add(Page.UpdateDirectory(8475), column);

		WizardParameter z = new WizardParameter
		{
			Group = Page.UpdateDirectory(8491),
			DefaultValue = Direction.Z,
		};
		parameters.Add(Page.UpdateDirectory(8491), z);
		return parameters;
	}
}
