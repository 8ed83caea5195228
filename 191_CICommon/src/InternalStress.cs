using System;

namespace CI.Common
{
	/// <summary>
	/// A stress acting on a component of a section, as a component's load holds it (the stress of a
	/// tendon at an age, its X).
	/// </summary>
	[Serializable]
	public class InternalStress
	{
		/// <summary>Gets or sets the stress along the component.</summary>
		public double X { get; set; }
	}
}
