using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// One stress limitation check of the concrete of a wall: the stress found, its limit, the SLS
    /// model (by name) it was found in and the wall's geometry item.
    /// </summary>
    [DataContract]
    public class ConcreteStressCheckResDataOneCheck : BaseCheckResData
    {
        [DataMember]
        public double CalculatedValue { get; set; }

        [DataMember]
        public double LimitationValue { get; set; }

        [DataMember]
        public string ModelType { get; set; }

        [DataMember]
        public int WsGeomDataId { get; set; }
    }
}
