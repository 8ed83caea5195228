using System.Collections.Generic;
using GALVENO.Results.Checks;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The results of one tendon that LossesCalculatorProvider fills: its short-term losses, the
	/// figures of its geometry and its equivalent load.
	/// </summary>
	public class TendonResult : ITendonResult
	{
		private readonly Dictionary<CharacteristicPoint, double> characteristicPoints = new Dictionary<CharacteristicPoint, double>();

		public TendonResult(ITendon tendon)
		{
			this.Tendon = tendon;
		}

		public ITendon Tendon { get; }

		public bool IsShortTermLossesCalculated { get; set; }

		public bool IsEquivalentLoadCalculated => this.EquivalentLoad != null;

		public ILoadCase EquivalentLoad { get; set; }

		public IList<IShortTermLosses> ListShortTermLosses { get; } = new List<IShortTermLosses>();

		public CheckResult ResultSTL { get; set; }

		public string ErrorInfoSTL { get; set; } = string.Empty;

		public double TotalLength { get; set; }

		public double MinRadius { get; set; }

		public double StraightLength { get; set; }

		public double CurveLength { get; set; }

		public double AngleTurn { get; set; }

		public double TendonElongationBeforeTransfer { get; set; }

		public double TendonElongation { get; set; }

		public double? LimitTendonStress { get; set; }

		public double? LimitInitTendonStress { get; set; }

		public double LengthAffectedByAnchorageSetBegin { get; set; }

		public double LengthAffectedByAnchorageSetEnd { get; set; }

		public double LengthFrictionRangeBegin { get; set; }

		public ITransmissionLength TransmissionLengthBegin { get; set; }

		public ITransmissionLength TransmissionLengthEnd { get; set; }

		public IList<double> CharacteristicPointPositions { get; } = new List<double>();

		/// <summary>Gets the concrete setup the results are calculated with.</summary>
		public ICalculationSetup ConcreteSetup { get; private set; }

		public bool GetCharacteristicPointValue(CharacteristicPoint point, out double value)
		{
			return this.characteristicPoints.TryGetValue(point, out value);
		}

		/// <summary>Sets the position of a characteristic point and lists it.</summary>
		public void SetCharacteristicPoint(CharacteristicPoint point, double position)
		{
			this.characteristicPoints[point] = position;
			if (!this.CharacteristicPointPositions.Contains(position))
			{
				this.CharacteristicPointPositions.Add(position);
			}
		}

		public IList<IShortTermLosses> GetPresentedShortTermLosses(ITendonResultSetting setting, out IList<double> characteristicPoints)
		{
			characteristicPoints = new List<double>(this.CharacteristicPointPositions);
			if (setting == null || !setting.LossesDisplayDistanceOnly || setting.LossesDisplayDistance <= 0.0 || this.ListShortTermLosses.Count == 0)
			{
				return new List<IShortTermLosses>(this.ListShortTermLosses);
			}

			var presented = new List<IShortTermLosses>();
			double next = 0.0;
			foreach (IShortTermLosses losses in this.ListShortTermLosses)
			{
				if (losses.Point.Position >= next - 1e-9)
				{
					presented.Add(losses);
					next = losses.Point.Position + setting.LossesDisplayDistance;
				}
			}

			IShortTermLosses last = this.ListShortTermLosses[this.ListShortTermLosses.Count - 1];
			if (presented[presented.Count - 1] != last)
			{
				presented.Add(last);
			}

			return presented;
		}

		public void SetConcreteSetup(ICalculationSetup setup)
		{
			this.ConcreteSetup = setup;
		}

		public void ClearEquivalentLoad()
		{
			this.EquivalentLoad = null;
		}

		public void Clear()
		{
			this.ListShortTermLosses.Clear();
			this.CharacteristicPointPositions.Clear();
			this.characteristicPoints.Clear();
			this.IsShortTermLossesCalculated = false;
			this.ResultSTL = CheckResult.NotCalculated;
			this.ErrorInfoSTL = string.Empty;
			this.TransmissionLengthBegin = null;
			this.TransmissionLengthEnd = null;
			this.ClearEquivalentLoad();
		}
	}
}
