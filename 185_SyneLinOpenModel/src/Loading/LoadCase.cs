namespace SyneLin.OpenModel.Loading
{
	public class LoadCase : OpenElementId
	{
		public string Name { get; set; }
		public LoadCaseType LoadType { get; set; }
		public LoadCaseSubType Type { get; set; }
		public VariableType Variable { get; set; }
		public ReferenceElement LoadGroup { get; set; }
	}
}
