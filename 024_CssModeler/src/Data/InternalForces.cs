using System.Runtime.Serialization;

namespace CssModeler.Data
{
    /// <summary>
    /// One set of internal forces of a load matrix: the normal force, the shear forces and the
    /// moments about the section's axes.
    /// </summary>
    [DataContract]
    public class InternalForces
    {
        public InternalForces()
        {
            Check = true;
        }

        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Meant to match a key in CssDataContract.Matrixes.
        /// </summary>
        [DataMember]
        public int MatrixId { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Whether the set takes part in the checks.
        /// </summary>
        [DataMember]
        public bool Check { get; set; }

        [DataMember]
        public double N { get; set; }

        [DataMember]
        public double Vy { get; set; }

        [DataMember]
        public double Vz { get; set; }

        [DataMember]
        public double Mx { get; set; }

        [DataMember]
        public double My { get; set; }

        [DataMember]
        public double Mz { get; set; }
    }
}
