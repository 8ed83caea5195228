using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// The concrete part of a stress limitation check: its extreme check.
    /// </summary>
    [DataContract]
    public class ConcreteStressCheckResData
    {
        [DataMember]
        public ConcreteStressCheckResDataOneCheck Extreme { get; set; }
    }
}
