/*
 * A settable holder that pairs an IFemElement2D with the begin and end points of an edge and two
 * integer order values. It runs no checks and links none of its fields to each other.
 */
using CI.Geometry3D;
using AnalysisModel;

namespace AnalysisModelCreator
{
    public class NodesFemElem2DEdge
    {
        private IFemElement2D femElem2D_;
        private IPoint3D beginNo_;
        private IPoint3D endNo_;
        private int orderBeg_;
        private int orderEnd_;

        /// <summary>
        /// Leaves the element and both points null and both orders zero until the setters are
        /// called.
        /// </summary>
        public NodesFemElem2DEdge()
        {
        }

        public IFemElement2D FemElem2D
        {
            get { return (this.femElem2D_); }
            set { this.femElem2D_ = value; }
        }

        public IPoint3D BeginNode
        {
            get { return (this.beginNo_); }
            set { this.beginNo_ = value; }
        }

        public IPoint3D EndNode
        {
            get { return (this.endNo_); }
            set { this.endNo_ = value; }
        }

        /// <summary>
        /// Stored exactly as given, with no tie to BeginNode enforced here.
        /// </summary>
        public int OrderBeg
        {
            get { return (this.orderBeg_); }
            set { this.orderBeg_ = value; }
        }

        public int OrderEnd
        {
            get { return (this.orderEnd_); }
            set { this.orderEnd_ = value; }
        }
    }
}
