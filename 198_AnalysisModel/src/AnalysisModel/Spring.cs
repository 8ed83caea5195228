namespace AnalysisModel
{
	/// <summary>
	/// A spring element of the analysis model between two nodes.
	/// </summary>
	public class Spring : ISpring
	{
		public int Id { get; set; }

		public int NodeA { get; set; }

		public int NodeB { get; set; }

		public int NodeId => NodeA;

		public double Stiffness { get; set; }

		public double Spring_stiffness_C
		{
			get => Stiffness;
			set => Stiffness = value;
		}

		public int PropertyId { get; set; }

		public int MaterialId { get; set; }

		public int GetId() => Id;

		public object Clone() => MemberwiseClone();
	}
}
