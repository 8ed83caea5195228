using System;
using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results.Checks;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// Calculates the short-term losses along a tendon's reference curve: the friction from each
	/// stressed end (sigma0 * e^(-mu * (theta + k * x))), the anchorage set (the draw-in length
	/// where the lost area of stress equals E * set) and the relaxation at transfer. A pretensioned
	/// tendon has no friction; its anchorage set is spread over its length, and its stressing bed's
	/// heat curing loses coeff * Ep * alphac * (Tmax - T0) (EN 1992-1-1, 10.5.2 (10.3)).
	/// </summary>
	public class LossesCalculatorProvider : ILossesCalculationProvider
	{
		public ITendonResult CreateTendonResultObject(ITendon tendon)
		{
			return new TendonResult(tendon);
		}

		public void CalculateShorttermLosses(ITendonCalculationData tendonData, IPretensionedCalculationData pretensionedData, ILossesCalculationSetup setup, ref ITendonResult result)
		{
			ITendon tendon = result?.Tendon ?? tendonData as ITendon;
			if (!(result is TendonResult res))
			{
				res = new TendonResult(tendon);
				result = res;
			}

			res.Clear();
			setup = setup ?? new LossesCalculationSetup();
			IPolyLine3D curve = tendon?.Geometry?.ReferenceGeometry?.ReferenceCurve;
			if (tendonData == null || curve == null || curve.GetLength() <= 0.0)
			{
				res.ResultSTL = CheckResult.Error;
				res.ErrorInfoSTL = "The tendon has no geometry or no calculation data.";
				return;
			}

			string inputError = InputError(tendon, tendonData);
			if (inputError != null)
			{
				res.ResultSTL = CheckResult.Error;
				res.ErrorInfoSTL = inputError;
				return;
			}

			var xs = new List<double>();
			var points = new List<IPoint3D>();
			var thetas = new List<double>();
			var tangents = new List<Vector3D>();
			Divide(curve, setup, res, xs, points, thetas, tangents);
			int n = xs.Count;
			double length = res.TotalLength;
			double modulus = tendon.Material.E;
			double diameter = tendon.Material != null ? tendon.Material.Diameter : 0.0;
			bool pretensioned = pretensionedData != null || tendon is IPretensionedTendon;
			bool begin = IsStressedAtBegin(tendonData.Indication);
			bool end = IsStressedAtEnd(tendonData.Indication);
			if (!begin && !end)
			{
				begin = true;
			}

			var sigma = new double[n];
			var friction = new double[n];
			var setLoss = new double[n];
			double frictionRangeBegin = length;
			for (int i = 0; i < n; i++)
			{
				double fromBegin = begin ? Friction(tendonData.InitialStressBegin, tendonData, thetas[i], xs[i], pretensioned) : double.NegativeInfinity;
				double fromEnd = end ? Friction(tendonData.InitialStressEnd, tendonData, thetas[n - 1] - thetas[i], length - xs[i], pretensioned) : double.NegativeInfinity;
				sigma[i] = Math.Max(fromBegin, fromEnd);
				friction[i] = (fromBegin >= fromEnd ? tendonData.InitialStressBegin : tendonData.InitialStressEnd) - sigma[i];
				if (begin && end && fromEnd > fromBegin && xs[i] < frictionRangeBegin)
				{
					frictionRangeBegin = xs[i];
				}
			}

			if (pretensioned)
			{
				double loss = modulus * ((begin ? tendonData.AnchorageSetBegin : 0.0) + (end ? tendonData.AnchorageSetEnd : 0.0)) / length;
				for (int i = 0; i < n; i++)
				{
					setLoss[i] = Math.Min(loss, sigma[i]);
				}

				// The set's loss is spread over the whole tendon, the length it affects.
				res.LengthAffectedByAnchorageSetBegin = begin && tendonData.AnchorageSetBegin > 0.0 ? length : 0.0;
				res.LengthAffectedByAnchorageSetEnd = end && tendonData.AnchorageSetEnd > 0.0 ? length : 0.0;
			}
			else
			{
				// Stressed at both ends, each end's set draws in over the stretch its friction governs.
				bool split = begin && end && frictionRangeBegin < length;
				if (begin)
				{
					res.LengthAffectedByAnchorageSetBegin = AnchorageSet(xs, sigma, modulus * tendonData.AnchorageSetBegin, setLoss, false, split ? xs.FindAll(x => x < frictionRangeBegin).Count : n);
				}

				if (end)
				{
					res.LengthAffectedByAnchorageSetEnd = AnchorageSet(xs, sigma, modulus * tendonData.AnchorageSetEnd, setLoss, true, split ? xs.FindAll(x => x >= frictionRangeBegin).Count : n);
				}
			}

			double elongationBefore = 0.0, elongation = 0.0;
			double temperature = pretensioned ? HeatCuring(pretensionedData, modulus) : 0.0;
			for (int i = 0; i < n; i++)
			{
				double afterSet = Math.Max(0.0, sigma[i] - setLoss[i]);
				double relaxation = setup.RelaxationValue * afterSet;
				double transfer = afterSet - relaxation - temperature;
				var point = new TendonPoint3D { X = points[i].X, Y = points[i].Y, Z = points[i].Z, Position = xs[i], Vector = tangents[i] };
				res.ListShortTermLosses.Add(new ShortTermLosses(point)
				{
					TotalAngleChange = AngleChange(xs, thetas, i, 1.5 * diameter) * 180.0 / Math.PI,
					Friction = friction[i],
					AnchorageSet = -setLoss[i],
					Relaxation = relaxation,
					ChangeTemperature = temperature,
					SigmaAfterRelaxation = afterSet - relaxation,
					SigmaTransfer = transfer,
					EpsilonTransfer = transfer / modulus,
					SigmaRelaxationPassed = relaxation,
				});
				if (i > 0)
				{
					double dx = xs[i] - xs[i - 1];
					elongationBefore += 0.5 * (sigma[i] + sigma[i - 1]) * dx / modulus;
					elongation += 0.5 * (sigma[i] - setLoss[i] + sigma[i - 1] - setLoss[i - 1]) * dx / modulus;
				}
			}

			res.TendonElongationBeforeTransfer = elongationBefore;
			res.TendonElongation = elongation;
			res.LengthFrictionRangeBegin = frictionRangeBegin;
			res.SetCharacteristicPoint(CharacteristicPoint.Begin, 0.0);
			res.SetCharacteristicPoint(CharacteristicPoint.End, length);
			if (!pretensioned)
			{
				// Where the anchorage set's draw-in ends from each end: the tendon's active force
				// (its slip) is zero there, measured from the begin.
				res.SetCharacteristicPoint(CharacteristicPoint.ActiveForceOfTendonWhichEqualsZeroDuringTransfer, res.LengthAffectedByAnchorageSetBegin);
				res.SetCharacteristicPoint(CharacteristicPoint.ActiveForceOfTendonWhichEqualsZeroDuringRelease, length - res.LengthAffectedByAnchorageSetEnd);
			}

			// Ok: the losses are calculated (the report shows them, and the section checks take the
			// tendon). The initial stress's limit (LimitInitTendonStress) is not worked out here.
			res.ResultSTL = CheckResult.Ok;
			if (pretensioned && n > 0)
			{
				res.TransmissionLengthBegin = TransmissionLengthAt(tendon, pretensionedData, res.ListShortTermLosses[0].SigmaTransfer);
				res.TransmissionLengthEnd = TransmissionLengthAt(tendon, pretensionedData, res.ListShortTermLosses[n - 1].SigmaTransfer);

				// Where the transmission lengths end along the tendon, as the check positions of the
				// transmission zones are generated from them (MAX at the begin, MIN at the end).
				if (res.TransmissionLengthBegin != null)
				{
					res.SetCharacteristicPoint(CharacteristicPoint.MAX_TRANSMISSION_LENGTH, Math.Min(length, res.TransmissionLengthBegin.Length));
				}

				if (res.TransmissionLengthEnd != null)
				{
					res.SetCharacteristicPoint(CharacteristicPoint.MIN_TRANSMISSION_LENGTH, Math.Max(0.0, length - res.TransmissionLengthEnd.Length));
				}
			}

			res.IsShortTermLossesCalculated = true;
		}

		/// <summary>
		/// The transmission length of a pretensioned tendon by EN 1992-1-1, 8.10.2.2, at its initial
		/// stress, in the concrete of the cross-section (or the project's default concrete) at the
		/// age of the member at release. Null where the concrete is not one of EN 1992.
		/// </summary>
		public static ITransmissionLength GetTransmitionLength(ITendon tendon, ICrossSection crossSection, IPretensionedCalculationData pretensionedData)
		{
			var data = tendon as ITendonCalculationData;
			return TransmissionLengthAt(tendon, pretensionedData, data != null ? Math.Max(data.InitialStressBegin, data.InitialStressEnd) : 0.0, crossSection);
		}

		private static TransmissionLengthEc2 TransmissionLengthAt(ITendon tendon, IPretensionedCalculationData pretensionedData, double sigmapm0, ICrossSection crossSection = null)
		{
			IMatConcreteECEN concrete = null;
			if (crossSection?.Components != null)
			{
				foreach (ICssComponent component in crossSection.Components)
				{
					concrete = concrete ?? component.Material as IMatConcreteECEN;
				}
			}

			concrete = concrete ?? pretensionedData?.ProjectDataConcrete?.DefaultConcreteMaterial as IMatConcreteECEN;
			if (concrete == null)
			{
				return null;
			}

			// fctd = alphact * fctk,0.05 / gammac with fctk,0.05 = 0.7 fctm and alphact of the setup (3.1.6 (2));
			// at release fctm(t) = betacc(t)^alpha * fctm (3.1.2(9)), betacc(t) = e^(s * (1 - sqrt(28 / t)))
			// with s of the concrete's cement class (3.1.2(6), 0.20 for a high strength concrete where the
			// setup's annex gives its NCI, as the material report takes it; 0.25 of class N where the
			// material gives none). The bed's tendons are
			// released gradually (alpha1 = 1.0) unless it releases them suddenly (1.25), in good bond
			// conditions (eta1 = 1.0); a strand has etap1 = 3.2, etap2 = 1.2, alpha2 = 0.19, a wire
			// 2.7, 1.4 and 0.25 (8.10.2.2, 8.10.2.3).
			double gammaC = (pretensionedData?.ConcreteSetup as ConcSetupEc2)?.GammaC ?? 1.5;
			double alphaCt = (pretensionedData?.ConcreteSetup as ConcSetupEc2)?.AlphaCt ?? 1.0;
			// The member's age comes in the system's unit of time (seconds, as the stages' times); t is in days.
			double age = CI.Mathematics.Conversions.SystemToDays(pretensionedData?.AgeOfMember ?? 0.0);
			double cement = (concrete as IMatConcreteEN2004)?.GetCementClassCoeff((pretensionedData?.ConcreteSetup as IConcSetupECEN)?.NA_3_1_2_6_NCI_HighStrengthConcrete() == true) ?? 0.25;
			double betacc = age > 0.0 ? Math.Exp(cement * (1.0 - Math.Sqrt(28.0 / age))) : 1.0;
			double fctmt = Math.Pow(betacc, age < 28.0 ? 1.0 : 2.0 / 3.0) * concrete.Fctm;
			bool strand = (tendon?.Material as IMatPrestressSteelECEN)?.Type == PrestressSteelType.MultiWire;
			double eta1 = 1.0;
			return new TransmissionLengthEc2
			{
				Fctdt = alphaCt * 0.7 * fctmt / gammaC,
				Etap1 = strand ? 3.2 : 2.7,
				Eta1 = eta1,
				Alpha1 = (pretensionedData?.StressingBed as IStressingBedEc2)?.TendonReleasing == TendonReleasing.Sudden ? 1.25 : 1.0,
				Alpha2 = strand ? 0.19 : 0.25,
				Diameter = tendon?.Material?.Diameter ?? 0.0,
				Sigmapm0 = sigmapm0,
				Fbpd = (strand ? 1.2 : 1.4) * eta1 * alphaCt * 0.7 * concrete.Fctm / gammaC,
			};
		}

		/// <summary>
		/// The loss of a pretensioned tendon to heat curing on an EN stressing bed that calculates it:
		/// coeff * Ep * alphac * (Tmax - T0), alphac the concrete's thermal expansion (10e-6 / K
		/// where it gives none, 3.1.3 (5)).
		/// </summary>
		private static double HeatCuring(IPretensionedCalculationData pretensionedData, double modulus)
		{
			if (!(pretensionedData?.StressingBed is IStressingBedEc2 bed) || !bed.TemperatureCalculation)
			{
				return 0.0;
			}

			double alphac = pretensionedData.ProjectDataConcrete?.DefaultConcreteMaterial?.ThermalExpansion ?? 0.0;
			return bed.TemperatureCoeff * modulus * (alphac > 0.0 ? alphac : 1e-5) * Math.Max(0.0, bed.TemperatureTmax - bed.TemperatureT0);
		}

		/// <summary>
		/// The first error of the losses' input, in the words of the owner's catalogue of them
		/// (NonConformitySetupPrestress); null where the input can be calculated.
		/// </summary>
#pragma warning disable CS0612, CS0618 // the catalogue's issues are marked obsolete; their texts are the ones to report
		private static string InputError(ITendon tendon, ITendonCalculationData data)
		{
			if (data.InitialStressBegin < 0.0 || data.InitialStressEnd < 0.0)
			{
				return new NonConformity.Prestress.PrestressLossInputErr2().Description;
			}

			if (data.FrictionCoefficient < 0.0)
			{
				return new NonConformity.Prestress.PrestressLossInputErr5().Description;
			}

			if (tendon.Material == null || tendon.Material.E <= 0.0)
			{
				return new NonConformity.Prestress.PrestressLossInputErr6().Description;
			}

			if (data.AnchorageSetBegin < 0.0)
			{
				return new NonConformity.Prestress.PrestressLossInputErr7().Description;
			}

			return data.AnchorageSetEnd < 0.0 ? new NonConformity.Prestress.PrestressLossInputErr4().Description : null;
		}
#pragma warning restore CS0612, CS0618

		/// <summary>The stress left by friction at a distance and a total angle of turn from a stressed end.</summary>
		private static double Friction(double initialStress, ITendonCalculationData data, double theta, double distance, bool pretensioned)
		{
			return pretensioned ? initialStress : initialStress * Math.Exp(-data.FrictionCoefficient * (theta + data.UnintendedAngularChangePerUnit * distance));
		}

		/// <summary>
		/// Adds the anchorage set's losses from one end (the begin, or the end when fromEnd) over
		/// its first count points and returns the draw-in length: the set's loss
		/// 2 * (sigma(x) - sigma(l)) holds where the integral of that loss over l equals E * set.
		/// </summary>
		private static double AnchorageSet(IList<double> xs, IList<double> sigma, double work, double[] losses, bool fromEnd, int count)
		{
			int n = xs.Count;
			if (work <= 0.0 || count < 2)
			{
				return 0.0;
			}

			Func<int, int> at = k => fromEnd ? n - 1 - k : k;
			Func<int, double> x = k => fromEnd ? xs[n - 1] - xs[at(k)] : xs[at(k)];
			double total = x(count - 1);
			double integral = 0.0, previousArea = 0.0, reference = double.NaN, drawIn = total;
			for (int k = 1; k < count && double.IsNaN(reference); k++)
			{
				double previousIntegral = integral;
				integral += 0.5 * (sigma[at(k)] + sigma[at(k - 1)]) * (x(k) - x(k - 1));
				double area = 2.0 * (integral - sigma[at(k)] * x(k));
				if (area >= work)
				{
					double f = area > previousArea ? (work - previousArea) / (area - previousArea) : 1.0;
					drawIn = x(k - 1) + f * (x(k) - x(k - 1));
					reference = sigma[at(k - 1)] + f * (sigma[at(k)] - sigma[at(k - 1)]);
				}

				previousArea = area;
			}

			if (double.IsNaN(reference))
			{
				reference = integral / total - work / (2.0 * total);
			}

			for (int k = 0; k < count; k++)
			{
				if (x(k) <= drawIn)
				{
					losses[at(k)] += Math.Max(0.0, 2.0 * (sigma[at(k)] - reference));
				}
			}

			return drawIn;
		}

		/// <summary>The largest angle of turn within the distance before and after the point.</summary>
		private static double AngleChange(IList<double> xs, IList<double> thetas, int i, double distance)
		{
			int first = i, last = i;
			while (first > 0 && xs[i] - xs[first - 1] <= distance)
			{
				first--;
			}

			while (last < xs.Count - 1 && xs[last + 1] - xs[i] <= distance)
			{
				last++;
			}

			return thetas[last] - thetas[first];
		}

		/// <summary>
		/// Divides the curve into points at most MaxLength apart where the tangent turns by at most
		/// DeltaAngle, with the total angle of turn and the tangent at each; a kink between two
		/// segments adds to the angle at its point. The result gets the curve's figures.
		/// </summary>
		private static void Divide(IPolyLine3D curve, ILossesCalculationSetup setup, TendonResult res, List<double> xs, List<IPoint3D> points, List<double> thetas, List<Vector3D> tangents)
		{
			double maxLength = setup.MaxLength > 0.0 ? setup.MaxLength : 0.3;
			double walked = 0.0, theta = 0.0, minRadius = double.PositiveInfinity;
			Vector3D previous = null;
			foreach (ISegment3D segment in curve)
			{
				double length = segment.GetLength();
				if (length <= 0.0)
				{
					continue;
				}

				IPoint3D p = null;
				Vector3D t0 = GeomOperation.GetTangentOnSegment(segment, ref p, 0.0);
				Vector3D tm = GeomOperation.GetTangentOnSegment(segment, ref p, 0.5);
				Vector3D t1 = GeomOperation.GetTangentOnSegment(segment, ref p, 1.0);
				double sweep = GeomOperation.GetAngle(t0, tm) + GeomOperation.GetAngle(tm, t1);
				int count = (int)Math.Max(1.0, Math.Ceiling(length / maxLength));
				if (setup.DeltaAngle > 0.0)
				{
					count = Math.Max(count, (int)Math.Ceiling(sweep / setup.DeltaAngle));
				}

				if (segment is IArcSegment3D && sweep > 1e-9)
				{
					res.CurveLength += length;
					minRadius = Math.Min(minRadius, length / sweep);
				}
				else
				{
					res.StraightLength += length;
				}

				for (int j = 0; j <= count; j++)
				{
					IPoint3D point = null;
					Vector3D tangent = GeomOperation.GetTangentOnSegment(segment, ref point, (double)j / count);
					if (previous != null)
					{
						theta += GeomOperation.GetAngle(previous, tangent);
					}

					previous = tangent;
					if (j == 0 && xs.Count > 0)
					{
						thetas[thetas.Count - 1] = theta;
						continue;
					}

					xs.Add(walked + length * j / count);
					points.Add(point);
					thetas.Add(theta);
					tangents.Add(tangent);
				}

				walked += length;
			}

			res.TotalLength = walked;
			res.AngleTurn = theta;
			res.MinRadius = double.IsInfinity(minRadius) ? 0.0 : minRadius;
		}

		// As the tendon editors enable an end's stress and set: a tendon is stressed at its begin
		// unless its indication names the end alone, and at its end unless it names the begin alone.
		private static bool IsStressedAtBegin(TendonIndication indication)
		{
			switch (indication)
			{
				case TendonIndication.End:
				case TendonIndication.EndOfTendon:
				case TendonIndication.EndAnchorageBegin:
					return false;
				default:
					return true;
			}
		}

		private static bool IsStressedAtEnd(TendonIndication indication)
		{
			switch (indication)
			{
				case TendonIndication.Begin:
				case TendonIndication.Beginning:
				case TendonIndication.BeginningOfTendon:
				case TendonIndication.BeginAnchorageEnd:
					return false;
				default:
					return true;
			}
		}
	}
}
