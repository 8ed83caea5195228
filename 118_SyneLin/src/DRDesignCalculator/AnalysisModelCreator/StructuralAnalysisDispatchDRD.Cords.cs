/*
 * Creates a cord element at a plate's connecting node and adds it to the analysis model. The
 * cord's connection direction is built from two values of the plate's normal, with zero as the
 * third component. Its vertical direction is fixed at (0,0,1). The cord is registered with the
 * result settings.
 */
using System.Windows;
using AnalysisModel;
using CI.Geometry3D;
using Singletons;
using Node = AnalysisModel.Node;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private void AddCordAtNode(Node connectingNode, Vector normalVectorOfPlate)
		{
			// With a zero third component, the connection vector is perpendicular to the (0,0,1)
			// vertical direction.
			IconSetAnchor.Invoke(connectingNode, CreateCord(connectingNode, new Vector3D(0, 0, 1), 
				new Vector3D(SingletonHolder1455.Get(ref normalVectorOfPlate), InstanceHolder0038.Get(ref normalVectorOfPlate), 0)));
		}

		private int CreateCord(Node node, Vector3D verticalDirection, Vector3D normalNodeConnection)
		{
			Cord2R cord = SelfHolder123.Get();
			ProtectedHolder045.Invoke(cord, node);
			IsleRegistry.Invoke(cord, InstanceHolder0222.Get(node, verticalDirection));
			SingletonHolder51.Invoke(cord, InstanceHolder0222.Get(InstanceHolder090.Invoke(cord), normalNodeConnection));
			// The cord properties are taken from the result settings before the cord is added to
			// the model's elements.
			Marker141.Invoke(cord, resultSettings.GetCordProperties());
			LocalGate.Invoke(ElementsAccessor.Invoke(analysisModel), cord);

			// The same StaticHolder045 value computed from the cord is registered and then
			// returned.
			resultSettings.RegisterCord(cord, StaticHolder045.Invoke(cord));
			return StaticHolder045.Invoke(cord);
		}
	}
}
