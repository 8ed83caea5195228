using GALVENO.Analysis;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// One load of a single-check section: what acts on the section (internal forces, a strain
	/// plane, stresses ...) in one combination, of one kind, at one time.
	/// </summary>
	public class InputLoad
	{
		/// <summary>Gets or sets what acts on the section: an internal force, a deformation plane, stresses ...</summary>
		public object LoadImpulse { get; set; }

		/// <summary>Gets or sets the combination the load belongs to.</summary>
		public CombinationType CombiType { get; set; }

		/// <summary>Gets or sets the combination the load belongs to, under the name some callers read it by.</summary>
		public CombinationType CombinationType { get => this.CombiType; set => this.CombiType = value; }

		/// <summary>Gets or sets the kind of the load in its combination.</summary>
		public LoadType LoadType { get; set; }

		/// <summary>Gets or sets the time (in seconds, as the callers give it: 28 days is 2419200) the load acts at.</summary>
		public double Time { get; set; }

		/// <summary>Sets the load to a copy of the internal force.</summary>
		public void SetInternalForce(CI.Common.InternalForce force)
		{
			this.LoadImpulse = new CI.Common.InternalForce(force.N, force.Qy, force.Qz, force.Mx, force.My, force.Mz);
		}

		/// <summary>
		/// Creates a load of the given kind and combination acting at the given time, with zero
		/// internal forces.
		/// </summary>
		public static InputLoad CreateInputLoad(LoadType loadType, CombinationType combiType, double time)
		{
			return new InputLoad
			{
				LoadImpulse = new CI.Common.InternalForce(),
				LoadType = loadType,
				CombiType = combiType,
				Time = time,
			};
		}
	}
}
