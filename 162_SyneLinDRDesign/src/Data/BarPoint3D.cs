using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// A point of a reinforcement bar's 3D shape (its x, y and z coordinates), as a bar shape
    /// keeps its points.
    /// </summary>
    [DataContract]
    public class BarPoint3D
    {
        public BarPoint3D()
        {
        }

        public BarPoint3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        [DataMember]
        public double X { get; set; }

        [DataMember]
        public double Y { get; set; }

        [DataMember]
        public double Z { get; set; }
    }
}
