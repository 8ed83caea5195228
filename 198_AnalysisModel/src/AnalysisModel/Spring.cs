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

		/// <summary>The spring's stiffness, as <see cref="Stiffness"/> (118's bond springs set it under this name).</summary>
		public double K
		{
			get => Stiffness;
			set => Stiffness = value;
		}

		/// <summary>The degree of freedom the spring holds (1-3 the displacements, 4-6 the rotations).</summary>
		public int Dof { get; set; }

		public int PropertyId { get; set; }

		public int MaterialId { get; set; }

		/// <summary>Puts the node at the spring's first free end: <see cref="NodeA"/>, then <see cref="NodeB"/>.</summary>
		public void AddNode(int nodeId)
		{
			if (NodeA == 0)
			{
				NodeA = nodeId;
			}
			else
			{
				NodeB = nodeId;
			}
		}

		/// <summary>Sets the spring's material, as <see cref="MaterialId"/>.</summary>
		public void AddMaterial(int materialId) => MaterialId = materialId;

		public int GetId() => Id;

		public object Clone() => MemberwiseClone();
	}
}
