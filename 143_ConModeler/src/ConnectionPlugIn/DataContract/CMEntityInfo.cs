using System.Collections.Generic;
using System.Runtime.Serialization;
using GALVENO.StructModel;
using GALVENO.StructModel.Entities;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.DataContract
{
    /// <summary>
    /// Data contract class for <see cref="CMEntity"/> instances.
    /// </summary>
    [DataContract]
    public class CMEntityInfo
    {
        /// <summary>
        /// Gets or sets entity name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }
       
        /// <summary>
        /// Gets or sets unique ID.
        /// </summary>
        /// <value>
        /// The unique ID.
        /// </value>
        [DataMember]
        public int UniqueID { get; set; }

        /// <summary>
        /// Gets or sets <see cref="EntityType"/>.
        /// </summary>
        /// <value>
        /// The type of the entity.
        /// </value>
        [DataMember]
        public EntityType EntityType { get; set; }

        /// <summary>
        /// Gets or sets the operation ID.
        /// </summary>
        /// <value>
        /// The operation ID.
        /// </value>
        [DataMember]
        public int OperationID { get; set; }

        /// <summary>
        /// Gets or sets the operation sub ID.
        /// </summary>
        /// <value>
        /// The operation sub ID.
        /// </value>
        [DataMember]
        public int OperationSubID { get; set; }

        /// <summary>
        /// Gets or sets project item ID.
        /// </summary>
        /// <value>
        /// The project item ID.
        /// </value>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets parent entity ID.
        /// </summary>
        /// <value>
        /// The parent entity ID.
        /// </value>
        [DataMember]
        public int ParentEntityID { get; set; }

        /// <summary>
        /// Gets or sets the bended plate ID.
        /// </summary>
        /// <value>
        /// The bended plate ID.
        /// </value>
        [DataMember]
        public int UncoiledPlateID { get; set; }

        /// <summary>
        /// Has no DataMember, so DataContractSerializer skips it, and after deserialization it
        /// holds its default value.
        /// </summary>
        public ConnectionPartType PartType { get; set; }

        [DataMember]
        public int PlateIndex { get; set; }

        /// <summary>
        /// Gets or sets the collection of child entities.
        /// </summary>
        /// <value>
        /// The collection of child entities.
        /// </value>
        [DataMember]
		public List<CMEntityInfo> AssociatedEntities { get; set; }

        /// <summary>
        /// It allows this object to be displayed in the UI in combo boxes,...
        /// </summary>
        /// <returns>description.</returns>
        public override string ToString()
        {
            // Returns Description as it is, so the result is null when no description was set.
            return this.Description;
        }
    }
}
