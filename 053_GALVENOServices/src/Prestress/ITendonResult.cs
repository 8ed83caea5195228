using CI.Geometry3D;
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

		/// <summary>Gets the tendon's whole length.</summary>
		double TotalLength { get; }

		/// <summary>Gets the tendon's smallest radius.</summary>
		double MinRadius { get; }

		/// <summary>Gets the length of the tendon's straight parts.</summary>
		double StraightLength { get; }

		/// <summary>Gets the length of the tendon's curved parts.</summary>
		double CurveLength { get; }

		/// <summary>Gets the sum of the tendon's angles of turn.</summary>
		double AngleTurn { get; }

		/// <summary>Gets the tendon's elongation before the transfer.</summary>
		double TendonElongationBeforeTransfer { get; }

		/// <summary>Gets the tendon's elongation.</summary>
		double TendonElongation { get; }

		/// <summary>Gets the limit of the tendon's stress, if the code gives one.</summary>
		double? LimitTendonStress { get; }

		/// <summary>Gets the limit of the tendon's initial stress, if the code gives one.</summary>
		double? LimitInitTendonStress { get; }

		/// <summary>Gets the length the anchorage set affects at the begin.</summary>
		double LengthAffectedByAnchorageSetBegin { get; }

		/// <summary>Gets the length the anchorage set affects at the end.</summary>
		double LengthAffectedByAnchorageSetEnd { get; }

		/// <summary>Gets the length of the friction range at the begin.</summary>
		double LengthFrictionRangeBegin { get; }

		/// <summary>Gets the transmission length at the begin.</summary>
		ITransmissionLength TransmissionLengthBegin { get; }

		/// <summary>Gets the transmission length at the end.</summary>
		ITransmissionLength TransmissionLengthEnd { get; }

		/// <summary>Gets the positions of the characteristic points.</summary>
		IList<double> CharacteristicPointPositions { get; }

		/// <summary>Gets the position of a characteristic point; false if the tendon has none.</summary>
		bool GetCharacteristicPointValue(CharacteristicPoint point, out double value);

		/// <summary>
		/// Gets the losses to present by the setting (only the points every LossesDisplayDistance
		/// where LossesDisplayDistanceOnly is set) and the characteristic points' positions.
		/// </summary>
		IList<IShortTermLosses> GetPresentedShortTermLosses(ITendonResultSetting setting, out IList<double> characteristicPoints);

		/// <summary>Sets the concrete setup the results are calculated with.</summary>
		void SetConcreteSetup(GALVENO.Services.Setup.ICalculationSetup setup);

		/// <summary>Clears the equivalent load.</summary>
		/// <summary>
		/// Finds where the plane through the point with the given normal crosses the tendon: the
		/// point of crossing, its distance along the tendon and the short-term losses there (one
		/// entry where a calculated point lies in the plane within the tolerance, else the two
		/// calculated points on either side). Of several crossings the nearest to the point is
		/// taken, or the first along the tendon when nearest is false. False (and nulls) when the
		/// plane does not cross the tendon or no losses are calculated.
		/// </summary>
		bool GetIntersection(IPoint3D normal, IPoint3D point, ref IPoint3D intersection, ref double distance, ref IShortTermLosses[] losses, double tolerance = 1e-6, bool nearest = true);

		/// <summary>
		/// The short-term losses at a position along the tendon: one entry where a calculated point
		/// lies within the tolerance of it, else the two calculated points on either side; empty
		/// outside the tendon.
		/// </summary>
		IShortTermLosses[] GetLossesByTendonPosition(double position, double tolerance);

		void ClearEquivalentLoad();

		/// <summary>Clears the losses and the equivalent load.</summary>
		void Clear();
	}
}
