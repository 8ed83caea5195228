namespace PrideZa.Plugin
{
	using System.Collections.Generic;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.Message;
	using SyneLin.OpenModel.Result;

	/// <summary>
	/// The model that a link hands over: the open model, its results and messages, and the BIM
	/// items it was made of.
	/// </summary>
	public class ModelBIM
	{
		public string Project { get; set; }

		public OpenModel Model { get; set; }

		public OpenModelResult Results { get; set; }

		public OpenMessages Messages { get; set; }

		public List<BIMItemId> Items { get; set; }

		public RequestedItemsType RequestedItems { get; set; }
	}
}
