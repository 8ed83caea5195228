using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
	/// <summary>
	/// A plate's check result in a connection's results: its largest strain and stress and the load case that gives them.
	/// </summary>
	public class CheckResPlate
	{
		public string Name { get; set; }
		public double MaxStrain { get; set; }
		public double MaxStress { get; set; }
		public bool CheckStatus { get; set; }
		public int LoadCaseId { get; set; }
		public List<int> Items { get; set; }
	}
}
