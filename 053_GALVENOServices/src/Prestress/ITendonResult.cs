using System.Collections.Generic;
using GALVENO.Results.Checks;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The results of one tendon: its losses and the stress checks before and after prestressing.
	/// </summary>
	public interface ITendonResult
	{
		/// <summary>Gets the tendon the results belong to.</summary>
		ITendon Tendon { get; }

		/// <summary>Gets whether the short-term losses are calculated.</summary>
		bool IsShortTermLossesCalculated { get; }

		/// <summary>Gets whether the equivalent load is calculated.</summary>
		bool IsEquivalentLoadCalculated { get; }

		/// <summary>Gets or sets the load that stands for the tendon's prestress.</summary>
		ILoadCase EquivalentLoad { get; set; }

		/// <summary>Gets the short-term losses along the tendon.</summary>
		IList<IShortTermLosses> ListShortTermLosses { get; }

		/// <summary>Gets the result of the short-term losses' calculation.</summary>
		CheckResult ResultSTL { get; }

		/// <summary>Gets the error of the short-term losses' calculation, empty if none.</summary>
		string ErrorInfoSTL { get; }

		/// <summary>Sets the concrete setup the results are calculated with.</summary>
		void SetConcreteSetup(GALVENO.Services.Setup.ICalculationSetup setup);

		/// <summary>Clears the equivalent load.</summary>
		void ClearEquivalentLoad();

		/// <summary>Clears the losses and the equivalent load.</summary>
		void Clear();
	}
}
