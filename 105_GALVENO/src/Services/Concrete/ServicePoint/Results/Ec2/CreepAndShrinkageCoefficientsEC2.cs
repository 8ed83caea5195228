using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The creep coefficients and shrinkage strains of a section (EN 1992-1-1 3.1.4), one entry a
	/// time interval, creep and shrinkage mixed.
	/// </summary>
	public class CreepAndShrinkageCoefficientsEC2 : ResListChecks
	{
		/// <summary>Gets the creep and shrinkage entries.</summary>
		public List<IResCreepAndShrinkageOneTimeInterval> CreepAndShrinkage { get; } = new List<IResCreepAndShrinkageOneTimeInterval>();

		/// <summary>Gets or sets the autogenous shrinkage strain over time, the graph the window draws.</summary>
		public CI.Mathematics.Graph Epsca { get; set; }

		/// <summary>Gets or sets the drying shrinkage strain over time.</summary>
		public CI.Mathematics.Graph Epscd { get; set; }

		/// <summary>Gets or sets the total shrinkage strain over time.</summary>
		public CI.Mathematics.Graph Epscs { get; set; }
	}
}
