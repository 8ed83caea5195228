using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// The general 3D shape of a reinforcement bar: its points in order, the first being where the
    /// bar starts.
    /// </summary>
    [DataContract]
    public class ReinfBarShapeData
    {
        public ReinfBarShapeData()
        {
            Points = new List<BarPoint3D>();
        }

        /// <summary>
        /// A shape with copies of the given points, so that editing it leaves the points' owner
        /// as it was.
        /// </summary>
        public ReinfBarShapeData(IEnumerable<BarPoint3D> points)
        {
            Points = points.Select(p => new BarPoint3D(p.X, p.Y, p.Z)).ToList();
        }

        [DataMember]
        public List<BarPoint3D> Points { get; set; }

        /// <summary>The points, as the presenter reads them.</summary>
        public IList<BarPoint3D> PointList => Points;
    }
}
