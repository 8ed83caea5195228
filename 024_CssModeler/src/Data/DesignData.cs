/*
 * One design case, serialized as a data contract: it refers to a cross-section and a matrix by
 * their ids. It also holds one coefficient each for N, Vy, Vz, Mx, My and Mz.
 */
using System.Runtime.Serialization;

namespace CssModeler.Data
{
    [DataContract]
    public class DesignData
    {
        public DesignData()
        {
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int CrossSectionId { get; set; }

        [DataMember]
        public int MatrixId { get; set; }

        [DataMember]
        public double NCoeff { get; set; }

        [DataMember]
        public double VyCoeff { get; set; }

        [DataMember]
        public double VzCoeff { get; set; }
        
        [DataMember]
        public double MxCoeff { get; set; }

        [DataMember]
        public double MyCoeff { get; set; }

        [DataMember]
        public double MzCoeff { get; set; }
    }
}
