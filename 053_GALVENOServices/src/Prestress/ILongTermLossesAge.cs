using System;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The long-term losses of prestress of a tendon at one age: the time, the construction stage
	/// it belongs to, the total change of stress and its elastic part.
	/// </summary>
	public interface ILongTermLossesAge
	{
		/// <summary>Gets the time (age) the losses are taken at.</summary>
		double Time { get; }

		/// <summary>Gets the id of the construction stage of the age.</summary>
		Guid StageGUID { get; }

		/// <summary>Gets the total change of the tendon's stress since transfer (a loss is negative).</summary>
		double SigmaTot { get; }

		/// <summary>Gets the elastic part of the change, which carries on into the later stages.</summary>
		double SigmaE { get; }
	}
}
