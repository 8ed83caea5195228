using System.Collections.Generic;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The long-term losses of prestress of a tendon in a section, one entry for each age.
	/// </summary>
	public interface ILongTermLosses
	{
		/// <summary>Gets the losses at the ages, or null where none are calculated.</summary>
		IList<ILongTermLossesAge> LossesAges { get; }
	}
}
