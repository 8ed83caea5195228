namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// The key of a component's initial state in a history: the component's id (concrete
	/// components below 10000, tendons from 10000, reinforcement bars from 20000) and the time.
	/// </summary>
	public struct KeyHCI
	{
		public KeyHCI(int idComponent, double time)
		{
			this.IdComponent = idComponent;
			this.Time = time;
		}

		public int IdComponent { get; }

		/// <summary>Gets the time (days).</summary>
		public double Time { get; }
	}
}
