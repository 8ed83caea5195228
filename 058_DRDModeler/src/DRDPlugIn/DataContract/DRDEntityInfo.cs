/*
 * Data contract carrying an entity's name, unique ID, operation ID and description, with a
 * parameterless constructor for serialization.
 */
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn.DataContract
{
	[DataContract()]
	public class DRDEntityInfo
	{
		public DRDEntityInfo() { }

        [DataMember()]
		public string Name { get; set; }

        [DataMember()]
		public int UniqueID { get; set; }

        [DataMember()]
		public int OperationID { get; set; }

        [DataMember()]
		public string Description { get; set; }
    }
}
