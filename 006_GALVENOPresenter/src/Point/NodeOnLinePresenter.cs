using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;

namespace GALVENO.Presenter.Point
{
    /// <summary>
    /// Presenter of a node that lies on a line: drawn as a point at the node's point on the line,
    /// with the strategy and offsets of its view setup.
    /// </summary>
    public class NodeOnLinePresenter : NodePresenterBase
    {
        public NodeOnLinePresenter(NodeOnLine nodeOnLine)
        {
            NodeOnLine = nodeOnLine;
        }

        public override IPoint3D BasePoint
        {
            get { return NodeOnLine.BasePointOnLine; }
        }

        public override IModelItem ActualDataElement
        {
            get { return NodeOnLine; }
            set { NodeOnLine = value as NodeOnLine; }
        }

        private NodeOnLine NodeOnLine { get; set; }
    }
}
