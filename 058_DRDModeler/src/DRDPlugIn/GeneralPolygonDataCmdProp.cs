using System;
using System.Runtime.Serialization;
using SyneLin.GeometricItems;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// A library command's general polygon property, as the property grid's polygon item reads
    /// and writes it: the polygon, the id of the operation it belongs to (below 1 when unset) and
    /// the command that makes the object.
    /// </summary>
    [DataContract]
    public class GeneralPolygonDataCmdProp
    {
        [DataMember]
        public Polyline Polyline { get; set; }

        [DataMember]
        public int OperationId { get; set; }

        [DataMember]
        public Guid CommandId { get; set; }
    }
}
