/*
 * Describes a 2D line by its start and end points, both given as relative input points.
 */
using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
    [DataContract]
    public class Line2DInputData
    {
        public Line2DInputData()
        {
            this.LineBegPoint = new RelativeInputPointData();
            // Only XLength is set on the end point, so the two default points differ by an XLength
            // of 1.0.
            this.LineEndPoint = new RelativeInputPointData() { XLength = 1.0 };
        }

        /// <summary>
        /// Both points carry the same attribute string, which names an interface, a wrapper and a
        /// parameter type for the point.
        /// </summary>
        [DataMember]
        [AggregatedPropWrp("IRelativeInputPointParam, RelativeInputPointWrp, RelativeInputPointParam")]
        public RelativeInputPointData LineBegPoint { get; set; }

        [DataMember]
        [AggregatedPropWrp("IRelativeInputPointParam, RelativeInputPointWrp, RelativeInputPointParam")]
        public RelativeInputPointData LineEndPoint { get; set; }
    }
}
