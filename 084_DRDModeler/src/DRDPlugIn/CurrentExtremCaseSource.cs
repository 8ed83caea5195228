/*
 * Pairs a display name with a CaseCaseSelectType value; ToString returns the name for list
 * display.
 */
using SyneLin.WsBasicTypes;

namespace DRDModeler.DRDPlugIn
{
	public class CurrentExtremCaseSource
	{
		public CurrentExtremCaseSource(string name, CaseCaseSelectType id)
		{
			Name = name;
			Id = id;
		}

		public override string ToString()
		{
			return Name;
		}

		public string Name { get; set; }
		public CaseCaseSelectType Id { get; set; }
	}
}
