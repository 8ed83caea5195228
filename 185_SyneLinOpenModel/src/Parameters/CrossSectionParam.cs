using System;

namespace SyneLin.OpenModel.Parameters
{
	public class CrossSectionParam
	{
		public string Name { get; set; }
		public System.Guid TableId { get; set; }
		public System.Guid ItemId { get; set; }
	}
}
