/*
 * Declares data-holder types that pair a model item and an object with a description, operation
 * ids, plate index, parent id and entity type, without any logic of their own.
 */
namespace PrideZa.SMember.Services
{
	public class EntityInfo
	{
		public EntityDescription ModelEntityDescription { get; set; }

		public CI.DataModel.IModelItem ModelEntity { get; set; }
	
		public object MacroElement { get; set; }
	}

	public class EntityDescription
	{
		public string Description { get;set; }

		public int OperationId { get; set; }
		
		public int OperationSubId { get; set; }

		public int PlateIndex { get; set; }

		public int ParentId { get; set; }

		public ConModeler.ConnectionPlugIn.DataContract.EntityType EntityType { get; set; }
	}

}
