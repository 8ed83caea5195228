using System.Runtime.Serialization;
using SyneLin.GeometricItems;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// The data of the concrete diagram command, as the editor's concrete material item hands it
    /// over and takes it back: the softening graph (the coefficients L1 to L3 or the user's own
    /// points), the diagram parameters rc, rt and rs, the creep coefficient and the EN limit
    /// strains; and the tension stiffening parameters that the diagram presenter draws with.
    /// </summary>
    [DataContract]
    public class ConcreteMaterialDiagramData : DRDesignCmdData
    {
        [DataMember]
        public bool UserSofteningDiagramPoints { get; set; }

        [DataMember]
        public double CoeffSoftening1 { get; set; }

        [DataMember]
        public double CoeffSoftening2 { get; set; }

        [DataMember]
        public double CoeffSoftening3 { get; set; }

        [DataMember]
        public Polyline SofteningPoints { get; set; }

        [DataMember]
        public double DiagramParamRc { get; set; }

        [DataMember]
        public double DiagramParamRt { get; set; }

        [DataMember]
        public double DiagramParamRs { get; set; }

        [DataMember]
        public double CreepCoefficient { get; set; }

        [DataMember]
        public double EpsCu2 { get; set; }

        [DataMember]
        public double EpsCu3 { get; set; }

        [DataMember]
        public double EpsCt { get; set; }

        [DataMember]
        public bool TensionStiffeningEffectIsNeglected { get; set; }

        [DataMember]
        public double XbONr { get; set; }

        [DataMember]
        public double ConstantKonr { get; set; }

        [DataMember]
        public double YbON { get; set; }

        [DataMember]
        public double YFiber { get; set; }

        [DataMember]
        public double Kh { get; set; }

        [DataMember]
        public double ResidualStressCoeff { get; set; }
    }
}
