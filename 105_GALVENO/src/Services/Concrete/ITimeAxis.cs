using System.Collections.Generic;

namespace GALVENO.Services.Concrete
{
	/// <summary>
	/// The time axis of a member's creep and shrinkage analysis: its times, in the order they were
	/// added.
	/// </summary>
	public interface ITimeAxis
	{
		/// <summary>Gets the times of the axis (an observable list).</summary>
		IList<ITimePoint> Times { get; }

		/// <summary>Gets or sets whether checks at a concrete age below 3 days are allowed; null where the axis does not offer the choice.</summary>
		bool? AllowCheckInAgeLess3Days { get; set; }

		/// <summary>Adds a time to the axis and returns it.</summary>
		ITimePoint AddTime(string name, double time, string description, bool stage, double age, bool prestressing, bool lastConstructionStage, bool? allowCheckInAgeLess3Days = null, bool fix2DRotation = false);

		/// <summary>Removes a time from the axis.</summary>
		void DeleteTime(ITimePoint timePoint);
	}
}
