using System.Collections.Generic;
using AxisVM;
using PrideZa.Plugin;

namespace AxisVMToIOMLib
{
	/// <summary>
	/// Makes the connection points of the nodes chosen for connections: each with the imported
	/// members that end at it.
	/// </summary>
	public partial class ConnectionPointAxisFactory
	{
		public ConnectionPointAxisFactory(ImportSelectionItems selectionItem)
		{
			m_SelectionItem = selectionItem;
		}

		/// <summary>Adds a connection point for each connection node of the selection (its node and members must be in the model).</summary>
		public void CreateConnectionPoints(ModelBIM modelBIM, AxisVMModel axisModel)
		{
			List<ConnectionPointData> points = new List<ConnectionPointData>();
			foreach (int node in m_SelectionItem.NodeConnectionIndex)
			{
				ConnectionPointData point = new ConnectionPointData() { IdPoint = node };
				foreach (int member in m_SelectionItem.MemberIndex)
				{
					AxisVMMember axisMember = axisModel.Members[member - 1];
					if (axisMember.Node1 == node || axisMember.Node2 == node)
						point.ConnectedMembers.Add(member);
				}
				points.Add(point);
			}
			AddConnectionPoints(modelBIM, points);
		}

		/// <summary>The factory holds the selection only while it makes the points.</summary>
		void ReleaseResources()
		{
			m_SelectionItem = null;
		}
	}
}
