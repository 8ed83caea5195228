using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.Data
{
	/// <summary>
	/// What the new-connection service needs of the project a new item is made in: the project's
	/// materials (by id) and the design code the item follows.
	/// </summary>
	[DataContract]
	public class NewConItemDataContract
	{
		[DataMember]
		public Dictionary<int, MaterialData> Material { get; set; }

		[DataMember]
		public CodeType DesignCode { get; set; }
	}
}
