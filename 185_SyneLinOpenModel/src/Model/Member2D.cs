using System.Collections.Generic;

namespace SyneLin.OpenModel.Model
{
	public class Member2D : OpenElementId
	{
		public string Name { get; set; }
		public List<ReferenceElement> Elements2D { get; set; } = new List<ReferenceElement>();
	}
}
