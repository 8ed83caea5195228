/*
 * Named, typed group of internal-force records, which it refers to by id through
 * InternalForcesIds. Clone gives a copy whose id list is independent of the original.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CssModeler.Data
{
    [DebuggerDisplay("{Name}, {Type}, Count={InternalForcesIds.Count}")]
    [DataContract]
    public class MatrixData
    {
        /// <summary>
        /// DataContractSerializer skips constructors, so after deserialization this list exists
        /// only if the data contained it.
        /// </summary>
        public MatrixData()
        {
            InternalForcesIds = new List<int>();
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public TypeDesign Type { get; set; }

        [DataMember]
        public TypeSystem System { get; set; }

        [DataMember]
        public List<int> InternalForcesIds { get; set; }

        internal MatrixData Clone()
        {
            MatrixData m = new MatrixData();
            m.Id = this.Id;
            m.Type = this.Type;
            m.System = this.System;
            m.Name = this.Name;
            // A new list, so adding or removing ids on the clone leaves the original's ids
            // unchanged.
            m.InternalForcesIds = new List<int>(this.InternalForcesIds);
            return m;
        }
    }
}
