namespace PrideZa.SMember.Wizard.Geometry
{
	using System;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.Parameters;
	using PrideZa.BimApi;
	using PrideZa.SMember.Wizard.WizardModel;

	/// <summary>
	/// Geometry creator of diagonal members.
	/// </summary>
	/// <seealso cref="GeomBuilder" />
	public class DiagonalGeometry : GeomBuilder
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DiagonalGeometry" /> class.
		/// </summary>
		public DiagonalGeometry()
		{
			this.DisplayName = Page.UpdateDirectory(9423);
			this.GeomPicturePath = Page.UpdateDirectory(9423);
			this.GeomPictureDisablePath = new Uri(Page.UpdateDirectory(9440));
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
			WizardData wizardData = new WizardData()
			{
				MainMemberDirection = Direction.None,
			};

			// The casts assume the parameter values are boxed doubles, as the defaults below
			// supply.
			double length1 = (double)parameters[Page.UpdateDirectory(8859)].Value;
			double length2 = (double)parameters[Page.UpdateDirectory(8885)].Value;

			DesignMember arrayStart = new DesignMember() { EntityId = 1 };
			wizardData.DesignMembers.Add(1, arrayStart);

			Node node1 = new Node();
			node1.X = 0;
			node1.Y = 0;
			node1.Z = 0;
			node1.EntityId = 1;
			wizardData.Nodes.Add(1, node1);

			Node node2 = new Node();
			node2.X = length1;
			node2.Y = 0;
			// The end node lies in the XZ plane, so length1 is the horizontal offset and length2
			// the vertical one; the defaults give a bar from (0,0,0) to (5,0,3).
			node2.Z = length2;
			node2.EntityId = 2;
			wizardData.Nodes.Add(2, node2);

			// A single member between the two nodes, placed alone in design member 1.
			Member member1 = new Member() { EntityId = 1, CssId = 1, NodeRefId = 1, NodeEndId = 2 };
			wizardData.Members.Add(1, member1);
			arrayStart.MemberIds.Add(1);

			return wizardData;
		}

		/// <summary>
		/// Update topology of member as an service operation. The operation is called every time when the parameters are changed.
		/// </summary>
		/// <param name="wdata">WizardModel data.</param>
		public override void UpdateTopology(WizardData wdata)
		{
		}

		public override WizardParameters GetParameters()
		{
			WizardParameters parameters = new WizardParameters();

			WizardParameter length1 = new WizardParameter
			{
				Group = Page.UpdateDirectory(8859),
				Name = Page.UpdateDirectory(9259),
				Description = Page.UpdateDirectory(9270),
				DefaultValue = (double)5,
				Unit = Page.UpdateDirectory(8486),
			};
			parameters.Add(Page.UpdateDirectory(8859), length1);

			WizardParameter length2 = new WizardParameter
			{
				Group = Page.UpdateDirectory(8885),
				Name = Page.UpdateDirectory(9341),
				Description = Page.UpdateDirectory(9352),
				DefaultValue = (double)3,
				Unit = Page.UpdateDirectory(8486),
			};
			parameters.Add(Page.UpdateDirectory(8885), length2);
			return parameters;
		}
	}
}
