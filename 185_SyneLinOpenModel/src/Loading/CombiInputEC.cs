using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Loading
{
	public class CombiInputEC : CombiInput
	{
		public int TypeOfCalc { get; set; }
		[XmlIgnore] public List<CombiItem> CombiItems => Items;
		public TypeOfCombiEC TypeCombiEC { get; set; }
		public TypeCalculationCombiEC TypeCalculationCombi { get; set; }
	}
}
