/*
 * Validates a connection model before an analysis model is built from it, recording each problem
 * as an error-severity nonconformity and returning false. CheckModelForAnalysis is the entry
 * point: it first removes the analysis errors left by an earlier run, checks the license seat, and
 * then runs the individual checks in a fixed order, stopping at the first one that fails. Each
 * check shown here records at most one issue before returning false, so the user sees one problem
 * per run. Bolt-spacing and edge-distance geometry is shared by CheckConnectionGrids, which
 * reports an issue, and CheckConnectionGridsForTable, which marks per-bolt result rows instead.
 * IsAnalysisError defines which issue types count as analysis errors for both cleaning and final
 * status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using GALVENO;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Curve;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using ConModeler;
using ConModeler.Properties;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Geometry;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using SyneLin.Connections.Structure;
using SyneLin.Connections.Wrapper;
using PrideZa.License;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Point = System.Windows.Point;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	/// <summary>
	/// Class checks connection model
	/// </summary>
	public static partial class ConnectionModelChecker
	{
		public static void CheckAnalysisModel(IAnalysisModel analysisModel, IList<IMember2D> structMembers2D)
		{
		}

		/// <summary>
		/// Method detects if connection is empty
		/// </summary>
		public static bool CheckConnectionParts(IConnInSubstructModel connectionModel, INonConformityIssues nonConformityIssues)
		{
			foreach (var beam in connectionModel.Beams)
			{
				// Beams without a cross-section cannot hold concrete components, so they are
				// skipped rather than dereferenced.
				if (beam.Value.CrossSection == null)
					continue;
				foreach (var cssComponent in beam.Value.CrossSection.Components.Items)
				{
					// A member with any concrete component is enough for the connection to count
					// as non-empty, whatever else it holds.
					if (cssComponent.Material is IMatConcrete)
					{
						return true;
					}
				}
			}

			if (connectionModel.ConnectorGrids.Any())
			{
				return true;
			}

			if (connectionModel.Welds.Any())
			{
				return true;
			}

			if (connectionModel.Parts.Any())
			{
				return true;
			}

			// All() returns true for an empty beam set, so a model with no beams, grids, welds or
			// parts also passes this test and no issue is recorded.
			if (connectionModel.Beams.Values.All(x => x.IsContinuous()))
			{
				return true;
			}

			// Reached only when every earlier test fails: at least one beam is not continuous and
			// nothing else is connected.
			AddNoncoformities(new AnalysisError(Resources.EmptyConn), nonConformityIssues);
			return false;
		}

		/// <summary>
		/// Method detects if connection contains error to create analysis model.
		/// </summary>
		public static bool CheckModelForAnalysis(IConnectionModel connectionModel, IConnectionSetup connectionSetup, ConnectionDataContract wsData,
			Dictionary<int, ConnectionCalcCase> myCalcCases, INonConformityIssues nonConformityIssues)
		{
			// Stale analysis errors from a previous run are removed first, so the issue list
			// reflects this run only; other nonconformity types stay in the list.
			CleanNonconformities(nonConformityIssues);
			// Without a seat status the method returns false and records no issue.
			var verify = LicenseObjectFactory.CreateInstance<ISeatStatusProvider>().GetSeatStatus(EmbeddedOperationMode.ConnectionPlugIn);
			if (verify == null)
			{
				return false;
			}

			// Hole geometry is checked only when bore holes are part of the setup; a null
			// plateNames means issue texts come from the operation names instead.
			if (connectionSetup.AddBoreHoles)
			{
				if (!CheckConnectionGrids(connectionModel, wsData.OpCommands, null, nonConformityIssues))
				{
					return false;
				}
			}

			if (!CheckOperationsNonconformities(nonConformityIssues))
			{
				return false;
			}

			// Checks run in this order and short-circuit, so a later check can assume the earlier
			// ones passed (for example, material data is valid before contact planes or loads are
			// checked).
			if (!CheckBearingMember(connectionModel, wsData, nonConformityIssues))
				return false;
			if (!CheckAnalysedMember(connectionModel, wsData, nonConformityIssues))
				return false;
			if (!CheckShearIronCss(connectionModel, wsData, nonConformityIssues))
				return false;
			if (!CheckMaterialProperty(connectionModel, nonConformityIssues))
				return false;
			if (!CheckContactPlanes(connectionModel, nonConformityIssues, null))
				return false;
			if (!CheckSlipResistantBolts(connectionModel, wsData, nonConformityIssues))
				return false;
			if (!CheckStiffnessLoad(connectionModel, wsData, myCalcCases, nonConformityIssues))
				return false;
			if (!CheckIntermittedWelds(connectionModel, connectionSetup, nonConformityIssues))
				return false;
			if (!CheckWeldDuplicity(connectionModel, wsData.OpCommands, nonConformityIssues))
				return false;
			if (!CheckLoadImpuls(connectionModel, wsData, myCalcCases, nonConformityIssues))
				return false;
			if (!CheckPlateProperty(connectionModel, nonConformityIssues))
				return false;
			if (!CheckConcreteContact(connectionModel, wsData.OpCommands, nonConformityIssues))
				return false;
			if (!CheckMemberResistance(connectionModel, myCalcCases, wsData, nonConformityIssues))
				return false;
			if (!CheckTimberMemberLoad(connectionModel, myCalcCases, wsData, nonConformityIssues))
				return false;
			if (!CheckTimberGrid(connectionModel, wsData, nonConformityIssues))
				return false;
			if (!CheckShearLug(connectionModel, myCalcCases, wsData, nonConformityIssues))
				return false;
			if (!CheckLoadCases(connectionModel, wsData, myCalcCases, nonConformityIssues))
				return false;

			return true;
		}

		private static bool CheckShearLug(IConnectionModel connectionModel,
			Dictionary<int, ConnectionCalcCase> myCalcCases, ConnectionDataContract wsData, INonConformityIssues nonConformityIssues)
		{
			foreach (var beamSegmentValue in connectionModel.Beams)
			{
				if (beamSegmentValue.Value.IsRod())
					continue;
				if (beamSegmentValue.Value.BeamType.HasFlag(BeamType.ShearLug))
				{
					// The reference line must be longer than this thickness; for example, a lug
					// 0.03 long above a 0.05 layer fails.
					double groudingThickness = AnalysisModelCreatorOperations.GroudingThickness(connectionModel, beamSegmentValue.Value);
					if (GeomOperation.GetLength(beamSegmentValue.Value.ReferenceLine) <= groudingThickness)
					{
						AddNoncoformities(new AnalysisErrorShearLug(
								$"{Resources.ShearLugWarn}  {beamSegmentValue.Value.Name}"),
							nonConformityIssues);
						return false;
					}
				}
			}
			return true;
		}

		private static bool CheckTimberMemberLoad(IConnectionModel connectionModel,
			Dictionary<int, ConnectionCalcCase> myCalcCases, ConnectionDataContract wsData, INonConformityIssues nonConformityIssues)
		{
			foreach (var calcCase in myCalcCases)
			{
				foreach (var force in calcCase.Value.ForcesOnSegments)
				{
					if (connectionModel.Beams.TryGetValue(force.BeamSegmentId, out var beam))
					{
						if (!beam.IsTimberSection())
						{
							continue;
						}

						// A timber member may carry only N and My here; any Qy, Mx or Mz outside
						// IsEqual(0, 100) rejects the first such member found.
						if (!force.Qy.IsEqual(0, 100) || !force.Mx.IsEqual(0, 100) || !force.Mz.IsEqual(0, 100))
						{
							AddNoncoformities(
								   new AnalysisErrorWarningLoad(
									  $"{Resources.TimberLoadWarning}  {beam.Name}-[{calcCase.Value.Name}]"),
								   nonConformityIssues);
							return false;

						}

					}
				}
			}

			return true;
		}

		private static bool CheckMemberResistance(IConnectionModel connectionModel,
			Dictionary<int, ConnectionCalcCase> myCalcCases, ConnectionDataContract wsData, INonConformityIssues nonConformityIssues)
		{
			// Maximum-capacity analysis skips the overload test entirely.
			if (wsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity)
			{
				return true;
			}


			foreach (var calcCase in myCalcCases)
				foreach (var force in calcCase.Value.ForcesOnSegments)
				{
					if (connectionModel.Beams.TryGetValue(force.BeamSegmentId, out var beam))
					{
						// Under stiffness analysis the bearing member is not checked, as the
						// existing note says; every other member is tested in each calc case.
						if (beam == null) continue;
						//stiffness and acting as bearing beam should be omitted - it is a measure only
						if (wsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness
							&& beam.IsBearingMember)
						{
							continue;
						}

						// Only the first cross-section component decides the material; a non-steel
						// material keeps the default fy of 235e6.
						IMatSteel material = beam.CrossSection.Components.Items.FirstOrDefault()
							.Material as IMatSteel;
						double fy = 235e6;
						if (material != null) fy = material.fy;
						// The limit is three times fy, so a member is rejected only when loads
						// exceed this tripled resistance; e.g. fy 355e6 gives 1065e6, and A 0.01
						// gives resN 10.65e6.
						fy *= 3.0;

						double Ax = beam.CrossSection.CssCharact.A;
						// The larger plastic modulus is used about both axes, so resMy and resMz
						// are always equal.
						double Wplx = Math.Max(beam.CrossSection.CssCharact.Wpl1, beam.CrossSection.CssCharact.Wpl2);
						double Wply = Wplx;


						Matrix44 lcsBeam = new Matrix44();
						// The moment vector is rotated by the section angle Alpha about Z into the
						// section's own axes; note that Mz goes in as X and My as Y.
						lcsBeam.Rotate(beam.CrossSection.CssCharact.Alpha, lcsBeam.AxisZ);
						Vector3D Momentuls = new Vector3D(force.Mz, force.My, 0);
						Vector3D LCSmoment = lcsBeam.TransformToLCS(Momentuls);

						double Naxis = Math.Abs(force.N);
						double My = Math.Abs(LCSmoment.DirectionY);
						double Mz = Math.Abs(LCSmoment.DirectionX);
						double resN = Ax * fy;
						double resMy = Wplx * fy;
						double resMz = Wply * fy;

						// Index 0 gates N, 4 gates My and 5 gates Mz; a released end does not take
						// part in that component's test.
						bool[] staticbehavior = StaticBehavior(beam);
						// Sections with (near) zero plastic moduli skip the N and moment test, not
						// only the moment part.
						if (Wplx > 0.000000001 && Wply > 0.000000001)
						{
							//check Normal and Moment max load
							if ((staticbehavior[0] && resN < Naxis) ||
								(staticbehavior[4] && resMy < My) ||
								(staticbehavior[5] && resMz < Mz))
							{
								AddNoncoformities(
									new AnalysisErrorWarningLoad(
										$"{Resources.OverLoadWarning} [{calcCase.Value.Name}] - {beam.Name}"),
									nonConformityIssues);
								return false;
							}
						}

						// Shear is rotated the same way; the Y result is compared with Av2 and the
						// X result with Av1.
						Vector3D VerticalLoad = new Vector3D(force.Qy, force.Qz, 0);
						Vector3D LCSload = lcsBeam.TransformToLCS(VerticalLoad);

						double Av1 = beam.CrossSection.CssCharact.Av1;
						double Av2 = beam.CrossSection.CssCharact.Av2;
						double ShearForce = Math.Abs(LCSload.DirectionY);
						double MomentForce2 = Math.Abs(LCSload.DirectionX);
						if (Av1 > 0.000001 && Av2 > 0.000001)
						{
							// Shear resistance is area times fy over √3, with fy already tripled;
							// e.g. Av2 0.002 and fy 1065e6 give about 1.23e6.
							double resV = (Av2 * fy) / Math.Sqrt(3);
							double resVmom = (Av1 * fy) / Math.Sqrt(3);
							if ((staticbehavior[2] && resV < ShearForce)
								|| (staticbehavior[1] && resVmom < MomentForce2))
							{
								AddNoncoformities(
									new AnalysisErrorWarningLoad(
										$"{Resources.OverLoadWarning} [{calcCase.Value.Name}] - {beam.Name}"),
									nonConformityIssues);
								return false;
							}
						}
					}
				}

			return true;
		}

		/// <summary>
		/// Returns six flags, all true for a fixed end, each cleared when the end flags release
		/// that action; CheckMemberResistance reads indices 0, 1, 2, 4 and 5.
		/// </summary>
		private static bool[] StaticBehavior(IConnectedBeam beamSegment)
		{
			bool[] set = { true, true, true, true, true, true };

			// normal
			if ((beamSegment.StaticBehavior & BeamSegmentEndFlags.HingedMyZ) > 0)
				set[0] = false;

			//righ nearshear 
			if ((beamSegment.StaticBehavior & BeamSegmentEndFlags.HingedMx) > 0)
			{
				//momnet to Av1
				set[1] = false;

				//moment about z
				set[5] = false;
			}

			//top nearshear
			if ((beamSegment.StaticBehavior & BeamSegmentEndFlags.HingedMy) > 0)
			{
				// shear on Av2
				set[2] = false;
				//shear about Y
				set[4] = false;
			}

			// Index 3 survives only when the end flags are exactly FixedEnd; any other combination
			// clears it.
			if (beamSegment.StaticBehavior != BeamSegmentEndFlags.FixedEnd)
				set[3] = false;

			// TiedMz clears 3, 4 and 5 whatever the hinge flags are, so for example My and Mz are
			// no longer tested.
			if ((beamSegment.StaticBehavior & BeamSegmentEndFlags.TiedMz) > 0)
			{
				set[3] = false;
				set[4] = false;
				set[5] = false;
			}

			return set;
		}

		/// <summary>
		/// False if there is a plate with very small thickness
		/// </summary>
		public static bool CheckPlateProperty(IConnectionModel connectionModel, INonConformityIssues nonConformityIssues)
		{
			// The list covers standalone plates and non-timber member plates; plates not valid for
			// analysis are skipped inside the loop.
			var selectedPlates = SelectPlates(connectionModel);
			foreach (var plate in selectedPlates)
			{
				if (!plate.IsValidForAnalysis)
					continue;

				// small thickness
				if (plate.Thickness <= 0.0001)
				{
					var plateName = ConnectionModelHelper.GetPlateName(plate, connectionModel);
					AddNoncoformities(new AnalysisErrorPlateData(string.Format("{0} - [{1}]",
							Resources.PlateDataWarning, plateName)),
						nonConformityIssues);
					return false;
				}

				// small area
				if (plate.Geometry != null && plate.Geometry.Outline != null && plate.Geometry.Outline.Segments.Count() > 2 &&
					GeomOperation.GetAreaDiscretized(plate.Geometry.Outline).IsEqual(0, 1e-6))
				{
					var plateName = ConnectionModelHelper.GetPlateName(plate, connectionModel);
					AddNoncoformities(new AnalysisErrorPlateData(string.Format("{0} - [{1}]",
							Resources.PlateDataWarningArea, plateName)),
						nonConformityIssues);
					return false;
				}
			}

			return true;
		}

		private static IList<IPlate> SelectPlates(IConnectionModel connectionModel)
		{
			// ToList makes a fresh list, so adding member plates below does not change
			// connectionModel.Parts.
			var plates = connectionModel.Parts.Values.OfType<IPlate>().ToList();
			foreach (var beamKeyValue in connectionModel.Beams)
			{
				// Plates of timber-section members are left out, so their thickness and area are
				// never checked here.
				if (beamKeyValue.Value.BeamType.HasFlag(BeamType.TimberSection))
					continue;
				foreach (var plateKeyValue in beamKeyValue.Value.Plates)
				{
					plates.Add(plateKeyValue.Value);
				}
			}

			return plates;
		}

		private static bool CheckLoadCases(IConnectionModel connectionModel,
			ConnectionDataContract wsData,
			Dictionary<int, ConnectionCalcCase> myCalcCases,
			INonConformityIssues nonConformityIssues)
		{
			// Fatigue analysis needs at least two calc cases; with zero or one the check fails.
			if (wsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFatigue && myCalcCases.Count < 2)
			{
				AddNoncoformities(new AnalysisErrorStiffnessLoad(
						Resources.LoadWarningFAT),
					nonConformityIssues);
				return false;
			}

			return true;
		}


		private static bool CheckLoadImpuls(IConnectionModel connectionModel,
			ConnectionDataContract wsData,
			Dictionary<int, ConnectionCalcCase> myCalcCases,
			INonConformityIssues nonConformityIssues)
		{
			// Only capacity and total-capacity analyses need non-zero loads; other analysis types
			// pass at once.
			if (wsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eCapacity ||
						wsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eTotalCapacity)
			{
				if (!myCalcCases.Any())
				{
					AddNoncoformities(new AnalysisErrorStiffnessLoad(
							Resources.LoadWarning),
						nonConformityIssues);
					return false;
				}

				foreach (var calcCase in myCalcCases)
				{
					// Despite its name, AllZero becomes true once any force component outside
					// IsEqual(0, 1.0) is found on a known member; the case fails only when it
					// stays false.
					bool AllZero = false;
					foreach (var force in calcCase.Value.ForcesOnSegments)
					{
						if (connectionModel.Beams.TryGetValue(force.BeamSegmentId, out var beam))
						{
							// Forces on unknown or null members are ignored, so a case whose
							// forces all target missing members also fails.
							if (beam == null)
							{
								continue;
							}

							if (!force.N.IsEqual(0, 1.0) || !force.Qy.IsEqual(0, 1.0) || !force.Qz.IsEqual(0, 1.0) ||
								!force.Mx.IsEqual(0, 1.0) || !force.My.IsEqual(0, 1.0) || !force.Mz.IsEqual(0, 1.0))
							{
								AllZero = true;
							}
						}
					}

					if (!AllZero)
					{
						AddNoncoformities(
							   new AnalysisErrorStiffnessLoad(
								  $"{Resources.LoadWarning} [{calcCase.Value.Name}]"),
							   nonConformityIssues);
						return false;

					}
				}
			}

			return true;
		}


		/// <summary>
		/// IF one weld is intermittent then all welds needs to be intermitted
		/// </summary>	
		/// <param name="connectionModel">Connection model</param>
		/// <param name="nonConformityIssues">List of nonconformities</param>
		/// <param name="connectionSetup">Connection setup</param>
		public static bool CheckIntermittedWelds(IConnectionModel connectionModel, IConnectionSetup connectionSetup, INonConformityIssues nonConformityIssues)
		{
			// With EN1993_1_8 evaluation intermittent welds are allowed; under any other setting
			// the first intermittent weld found fails the check.
			if (connectionSetup.WeldEvaluationData != WeldEvaluation.EN1993_1_8)
			{
				foreach (var weldEntry in connectionModel.Welds)
				{
					var weld = weldEntry.Value;

					// The null-conditional with == true treats a null weld as not intermittent.
					if (weld?.WeldType.HasFlag(WeldTypeCode.NonContinuousIntermittent) == true)
					{
						AddNoncoformities(new AnalysisErrorIntermitted(
								Resources.IntermittentWarning),
							nonConformityIssues);
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// If two identical welds belong to different operations
		/// </summary>	
		/// <param name="connectionModel">Connection model</param>
		/// <param name="nonConformityIssues">List of nonconformities</param>
		/// <param name="opCommands">operators collection for finding the english name for case that the analysis is not generated from the web service</param>
		public static bool CheckWeldDuplicity(IConnectionModel connectionModel, Dictionary<int, OpCommandData> opCommands, INonConformityIssues nonConformityIssues)
		{
			//detect duplicate welds...
			var welds = connectionModel.Welds.Values.ToList();
			// Each unordered pair (i, j) with i < j is compared once; zero or one weld skips the
			// loops and passes.
			for (int i = 0; i < welds.Count - 1; i++)
			{
				var weld = welds[i];

				for (int j = i + 1; j < welds.Count; j++)
				{
					var weld1 = welds[j];

					// weld duplicated and different operations
					if (WeldDuplicated(weld, weld1) && weld.OperationId != weld1.OperationId)
					{
						var op0 = OperationName(opCommands, weld.OperationId);
						var op1 = OperationName(opCommands, weld1.OperationId);
						AddNoncoformities(new AnalysisError(
								$"{Resources.WeldDuplicity}: {op0}, {op1}"),
							nonConformityIssues);
						return false;
					}
				}
			}

			return true;
		}

		private static bool WeldDuplicated(IWeld wld0, IWeld wld1)
		{
			// Both weld lines must match within 0.0001 before anything else is compared; otherwise
			// the welds are never duplicates.
			if (GeomOperation.IsEqual(wld0.Geometry.Line1, wld1.Geometry.Line1, 0.0001)
				&&
				GeomOperation.IsEqual(wld0.Geometry.Line2, wld1.Geometry.Line2, 0.0001))
			{
				//different intermittent welds
				if (wld0.WeldType.HasFlag(WeldTypeCode.NonContinuousIntermittent) &&
					wld1.WeldType.HasFlag(WeldTypeCode.NonContinuousIntermittent))
				{
					var g0 = (wld0 as IIntermittentWeld).GetIntermittentSegments();
					var g1 = (wld1 as IIntermittentWeld).GetIntermittentSegments();
					int c0 = g0.Line1.Count;
					int c1 = g1.Line1.Count;
					for (int i0 = 0; i0 < c0; i0++)
					{
						var gs0 = g0.Line1[i0];
						for (int i1 = 0; i1 < c1; i1++)
						{
							var gs1 = g1.Line1[i1];
							double t = 0;
							double t1 = 0;
							// An end of a piece of the second weld must lie strictly inside a
							// piece of the first (parameter between 1e-9 and 1); pieces that only
							// touch at an end do not count.
							if (GeomOperation.IsPointOnSegment(gs0, gs1.StartPoint, ref t) && 1e-9 < t && t < 1)
								return true;
							if (GeomOperation.IsPointOnSegment(gs0, gs1.EndPoint, ref t1) && 1e-9 < t1 && t1 < 1)
								return true;
						}
					}

					return false;
				}

				//weld with at least two same plate
				if (wld0.ConnectedParts.Any())
				{
					// Every part of wld0 must also appear in wld1; e.g. {A, B} against {A, B, C}
					// gives pcount 2 == 2 and counts as duplicated, while the reverse order gives
					// 2 != 3.
					int pcount = 0;
					foreach (var p0 in wld0.ConnectedParts)
					{
						if (wld1.ConnectedParts.Contains(p0))
							pcount++;
					}

					return pcount == wld0.ConnectedParts.Count();
				}
			}

			return false;
		}

		/// <summary>
		/// If preloaded bolts have insufficient grade
		/// </summary>
		private static bool CheckSlipResistantBolts(IConnectionModel connectionModel,
			ConnectionDataContract wsData,
			INonConformityIssues nonConformityIssues)
		{
			foreach (var connectorGridEntry in connectionModel.ConnectorGrids)
			{
				// Only bolt grids with preloaded interaction whose first connected plate is not a
				// column plate are checked; every fastener in such a grid must pass.
				if (connectorGridEntry.Value is IBoltGrid bg &&
					bg.ConnectedParts[0].Plate.PartType != ConnectionPartType.ColumnPlate &&
					bg.ApplyInteractionBolt == BoltShearType.PreloadedInteraction)
				{
					foreach (var connector in connectorGridEntry.Value.Fasteners)
					{
						if (!PreloadBoltAvailable(connector.Properties, wsData))
						{
							AddNoncoformities(
								new AnalysisErrorPreloaded(
									$"{Resources.PreloadBoltWarning}-{connector.Properties.BoltAssemblyName}"),
								nonConformityIssues);
							return false;
						}
					}
				}
			}

			return true;
		}

		private static bool PreloadBoltAvailable(IConnectorProperties connectorProperties, ConnectionDataContract wsData)
		{
			// Both conditions must hold: e.g. fu 800e6 with fy 640e6 gives a ratio of 0.8 and
			// passes, while fy 480e6 gives 0.6 and fails.
			if (connectorProperties.fu >= 700e6 && connectorProperties.fy / connectorProperties.fu >= 0.72)
			{
				return true;
			}

			return false;
		}


		private static bool CheckStiffnessLoad(
			IConnectionModel connectionModel,
			ConnectionDataContract wsData,
			Dictionary<int, ConnectionCalcCase> myCalcCases,
			INonConformityIssues nonConformityIssues)
		{
			// Applies only to stiffness analysis.
			if (wsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness)
			{
				var anch = AnalysisModelCreatorOperations.GetBasePlateAnchorings(connectionModel);
				foreach (var calcCase in myCalcCases)
				{
					foreach (var force in calcCase.Value.ForcesOnSegments)
					{
						if (connectionModel.Beams.TryGetValue(force.BeamSegmentId, out var beam))
						{
							// The load test runs only when there are no base-plate anchorings or
							// the model has at most one member.
							if (!anch.Any() || connectionModel.Beams.Count <= 1)
							{
								if (!beam.IsBearingMember)
								{
									// A non-bearing member needs at least one of N, Mx, My, Mz
									// outside IsEqual(0, 1000.0); shear forces are not considered.
									if (force.N.IsEqual(0, 1000.0) &&
										force.Mx.IsEqual(0, 1000.0) && force.My.IsEqual(0, 1000.0) &&
										force.Mz.IsEqual(0, 1000.0))
									{
										AddNoncoformities(
											new AnalysisErrorStiffnessLoad(
												$"{Resources.StiffnessLoadWarning}  {beam.Name}-[{calcCase.Value.Name}]"),
											nonConformityIssues);
										return false;
									}

									// A timber member reaching this test already has a non-zero N,
									// Mx, My or Mz, so together the two tests reject every force
									// entry on a non-bearing timber member in this branch.
									if (beam.IsTimberSection())
									{
										if (!(force.N.IsEqual(0, 1000.0) && force.Mx.IsEqual(0, 1000.0) &&
											  force.My.IsEqual(0, 1000.0) && force.Mz.IsEqual(0, 1000.0)))
										{
											AddNoncoformities(
												new AnalysisError(
													$"{Resources.TimberBoltWarnStiff} - {beam.Name}"),
												nonConformityIssues);
											return false;

										}
									}
								}
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// False when connected parts on contact are not paralel
		/// </summary>
		public static bool CheckContactPlanes(IConnectionModel connectionModel, INonConformityIssues nonConformityIssues, IDictionary<int, string> plateNames)
		{
			foreach (var connectorGrid in connectionModel.ConnectorGrids)
			{
				if (connectorGrid.Value != null)
				{
					var contact = connectorGrid.Value;
					// Parts are compared pairwise in list order (0-1, 1-2, ...), not every part
					// against every other; fewer than two parts means nothing is tested.
					for (int i = 0; i < contact.ConnectedParts.Count - 1; i++)
					{
						var p0 = contact.ConnectedParts[i].Plate;

						var p1 = contact.ConnectedParts[i + 1].Plate;

						var v1 = p0.LCS.AxisZ;
						var v2 = p1.LCS.AxisZ;
						// Using the sine of the angle lets both parallel and opposite normals
						// pass; an angle of about 0.057 degrees or more fails.
						if (!Math.Sin(GeomOperation.GetAngle(v1, v2)).IsEqual(0, 0.00099))
						{
							string plateName = p0.Name;
							string beam0 = string.Empty;
							// The default label is member name plus plate name when the plate
							// belongs to a member, otherwise just the plate name.
							if (ConnectionModelHelper.TryGetBeam(p0, connectionModel, out beam0))
							{
								plateName = beam0 + "-" + p0.Name;
							}

							string plateName1 = p1.Name;
							string beam1 = string.Empty;
							if (ConnectionModelHelper.TryGetBeam(p1, connectionModel, out beam1))
							{
								plateName1 = beam1 + "-" + p1.Name;
							}

							// When a plateNames map is given, its entries replace the labels built
							// above.
							if (plateNames != null)
							{
								plateNames.TryGetValue(p0.UniqueId, out plateName);
								plateNames.TryGetValue(p1.UniqueId, out plateName1);
							}

							AddNoncoformities(new AnalysisErrorContacts(
									$"{Resources.ContactParalel} {plateName}-{plateName1}"),
								nonConformityIssues);
							return false;
						}
					}
				}
			}

			return true;
		}
		/// <summary>
		/// Method detects if parts material data are correct.
		/// </summary>
		public static bool CheckMaterialProperty(IConnectionModel connectionModel, INonConformityIssues nonConformityIssues)
		{
			// E GP test
			foreach (var plateEntry in connectionModel.AllPlates)
			{
				// Timber plates are exempt from all three material tests.
				if (plateEntry.Value.Material is IMatTimber)
					continue;
				var material = plateEntry.Value.Material;
				// A missing material or E below 100 fails before the E-G test, so that test never
				// divides by a null material.
				if (material == null || material.E < 100)
				{
					AddNoncoformities(new AnalysisErrorMaterialE(
							$"{Resources.BadMaterialE}-{material?.Name}"),
						nonConformityIssues);
					return false;
				}

				// G,E consistency test	
				if (Math.Abs(1.0 - material.E / (2.0 * (1.0 + material.Poisson) * material.G)) > 0.01)
				{
					AddNoncoformities(new AnalysisErrorMaterialEGP(
							$"{Resources.BadMaterialEGP}-{material.Name}"),
						nonConformityIssues);
					return false;
				}

				// Fu-Fy test
				if (material is IMatSteel ms)
				{
					// Steel needs fu strictly above fy; equal values fail.
					if (ms.fu <= ms.fy)
					{
						AddNoncoformities(new AnalysisErrorMaterialFuFy(
								$"{Resources.BatMaterialFuFy}-{material.Name}"),
							nonConformityIssues);
						return false;
					}
				}
			}

			// CSS plate test...
			foreach (var beamKeyValue in connectionModel.Beams)
			{
				// Timber, not plate
				if (beamKeyValue.Value.IsTimberSection())
					continue;

				// iterate plates
				foreach (var plateName in beamKeyValue.Value.Plates)
				{
					var material = plateName.Value.Material;
					if (material == null || material.E < 100)
					{
						AddNoncoformities(new AnalysisErrorMaterialE(
								$"{Resources.BadMaterialE}-{material?.Name}"),
							nonConformityIssues);
						return false;
					}

					// G,E consistency test	
					if (Math.Abs(1.0 - material.E / (2.0 * (1.0 + material.Poisson) * material.G)) > 0.01)
					{
						AddNoncoformities(new AnalysisErrorMaterialEGP(
								$"{Resources.BadMaterialEGP}-{material.Name}"),
							nonConformityIssues);
						return false;
					}

					// Fu-Fy test
					if (material is IMatSteel ms)
					{
						if (ms.fu <= ms.fy)
						{
							AddNoncoformities(new AnalysisErrorMaterialFuFy(
									$"{Resources.BatMaterialFuFy}-{material.Name}"),
								nonConformityIssues);
							return false;
						}
					}
				}
			}

			// Weld test..
			foreach (var weldEntry in connectionModel.Welds)
			{
				var weld = weldEntry.Value;
				string mname = weld.Material?.Name;
				// When both of the first two connected parts are plates, the label names both
				// plates instead of the weld material.
				if (weld.ConnectedParts[0] is IPlate plate0 && weld.ConnectedParts[1] is IPlate plate1)
				{
					var mname0 =
						$"{plate0.Name} {plate0.PartType} {(plate0.Assembly != null ? plate0.Assembly.Name : string.Empty)}";
					var mname1 =
						$"{plate1.Name} {plate1.PartType} {(plate1.Assembly != null ? plate1.Assembly.Name : string.Empty)}";
					mname = mname0 + " - " + mname1;
				}

				var wm = weld.Material as IWeldingMaterial;
				var mat = weld.Material as IMatSteel;
				// A weld material that is neither a welding material nor steel fails with the
				// general bad-material message.
				if (wm == null && mat == null)
				{
					var mes = Resources.BadMaterial + $": {mname}";
					AddNoncoformities(new AnalysisErrorMaterialEGP(mes), nonConformityIssues);
					return false;
				}

				double fy0;
				double fu0;
				// Welding-material values are used only when the material is not also steel;
				// otherwise the steel fy and fu win.
				if (wm != null && mat == null)
				{
					fy0 = wm.fy;
					fu0 = wm.fu;
				}
				else
				{
					fy0 = mat.fy;
					fu0 = mat.fu;
				}

				// fy and fu must be numbers, fu must be above 10, and fy must not exceed fu.
				bool fyfuOk = !double.IsNaN(fy0) && !double.IsNaN(fu0);
				bool fu0Ok = fu0.IsGreater(10, 1e-10);
				bool fyfu0Ok = fy0.IsLesserOrEqual(fu0, 1e-10);
				if (!(fyfuOk && fu0Ok && fyfu0Ok))
				{
					AddNoncoformities(new AnalysisErrorMaterialWeld(
						$"{Resources.WeldMaterialFyFuNotValid}: {mname}: fy={fy0} fu={fu0} "), nonConformityIssues);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// True if paralel with concrete block
		/// </summary>
		public static bool CheckConcreteContact(IConnectionModel connectionModel, Dictionary<int, OpCommandData> opCommands, INonConformityIssues nonConformityIssues)
		{
			foreach (var con in connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
			{
				// Only anchor grids with both a concrete block and connected parts are tested;
				// null plates inside are skipped.
				if (con.ConcreteBlock != null && con.ConnectedParts != null)
				{
					var v1 = con.ConcreteBlock.LCS.AxisZ;
					foreach (var p in con.ConnectedParts)
					{
						if (p.Plate != null)
						{
							var v2 = p.Plate.LCS.AxisZ;
							// Each anchored plate normal must be collinear with the block normal
							// within 1e-3; the issue names the anchoring operation.
							if (!GeomOperation.IsCollinear(v1, v2, 1e-3))
							{
								var opName = OperationName(opCommands, con.OperationId);
								AddNoncoformities(new AnalysisErrorContacts(
										$"{Resources.ContactParalel}-{opName}"),
									nonConformityIssues);
								return false;
							}
						}
					}
				}
			}

			return true;
		}
		/// <summary>
		/// If cross section of shear iron has small capacity
		/// </summary>
		private static bool CheckShearIronCss(IConnectionModel connectionModel, ConnectionDataContract wsData,
			INonConformityIssues nonConformityIssues)
		{
			foreach (var aw in connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
			{
				// Only shear-key transfer with a shear iron present is checked.
				if (aw.ShearForceTransfer == ShearForceTransferMethods.ShearKey && aw.ShearIron != null)
				{
					// Both plastic moduli must be at least 1e-9 before the shear areas are
					// checked; each failure has its own message and issue type.
					if (aw.ShearIron.CrossSection.CssCharact.Wpl1 < 1e-9 ||
						aw.ShearIron.CrossSection.CssCharact.Wpl2 < 1e-9)
					{
						AddNoncoformities(new AnalysisError(
								$"{Resources.ShearIronCF}-{aw.ShearIron.CrossSection.Name}"),
							nonConformityIssues);
						return false;
					}
					if (aw.ShearIron.CrossSection.CssCharact.Av1 < 1e-9 ||
						aw.ShearIron.CrossSection.CssCharact.Av2 < 1e-9)
					{
						AddNoncoformities(new AnalysisErrorShearLug(
								$"{Resources.ShearIronZeroArea}-{aw.ShearIron.CrossSection.Name}"),
							nonConformityIssues);
						return false;
					}
				}
			}

			return true;
		}
		private static bool CheckAnalysedMember(IConnectionModel connectionModel, ConnectionDataContract wsData, INonConformityIssues nonConformityIssues)
		{
			// Applies only to stiffness analysis of non-base-plate connections; there, every
			// original non-bearing member must be non-continuous.
			if (!ConnectionModelHelper.GetIsDataBp(connectionModel) && wsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness)
			{
				foreach (var beamEntry in connectionModel.Beams)
				{
					if (!beamEntry.Value.IsAddedMember() && !beamEntry.Value.IsBearingMember && beamEntry.Value.IsContinuous())
					{
						AddNoncoformities(new AnalysisErrorMemberCont(
								$"{Resources.AnalysedMemberConti}-{beamEntry.Value.Name}"),
							nonConformityIssues);
						return false;
					}
				}
			}

			return true;
		}

		private static bool CheckBearingMember(IConnectionModel connectionModel, ConnectionDataContract wsData, INonConformityIssues nonConformityIssues)
		{
			// Base-plate connections and maximum-capacity analysis need no bearing member.
			if (ConnectionModelHelper.GetIsDataBp(connectionModel))
			{
				return true;
			}

			if (wsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity)
			{
				return true;
			}

			foreach (var beamEntry in connectionModel.Beams)
			{
				if (beamEntry.Value.IsBearingMember)
				{
					return true;
				}
			}

			// The message depends on the analysis type, but either way the check fails when no
			// member is bearing.
			if (wsData.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness)
			{
				AddNoncoformities(new AnalysisErrorMemberAnalysed(Resources.AnalysedMemberNotfound), nonConformityIssues);
			}
			else
			{
				AddNoncoformities(new AnalysisErrorMemberBearing(Resources.BearingMemberNotfound), nonConformityIssues);
			}

			return false;
		}

		/// <summary>
		/// The list of issue types here decides what CleanNonconformities removes and what
		/// CheckAnalysisNonconformities counts, so a new analysis error type must be added here
		/// too.
		/// </summary>
		public static bool IsAnalysisError(INonConformityIssue non)
		{
			if (non is AnalysisError
			    || non is AnalysisErrorShearLug
			    || non is AnalysisErrorSmallMember
			    || non is AnalysisErrorClosedBolts
			    || non is AnalysisErroClosedEdge
			    || non is AnalysisErrorContacts
			    || non is AnalysisErrorMaterialE
			    || non is AnalysisErrorMaterialEGP
			    || non is AnalysisErrorMaterialFuFy
			    || non is AnalysisErrorMemberAnalysed
			    || non is AnalysisErrorMemberBearing
			    || non is AnalysisErrorMemberCont
			    || non is AnalysisErrorPreloaded
			    || non is AnalysisErrorStiffnessLoad
			    || non is AnalysisErrorPlateData
			    || non is AnalysisErrorIntermitted
			    || non is AnalysisErrorWarningLoad
			    || non is AnalysisErrorMaterialWeld
			    || non is AnalysisErrorBoltGridOrContactShear)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns false if any analysis-error issue has Error severity; issues added through
		/// AddNoncoformities always do.
		/// </summary>
		public static bool CheckAnalysisNonconformities(INonConformityIssues nonConformityIssues)
		{
			foreach (var c in nonConformityIssues.NonConformity)
			{
				if (ConnectionModelChecker.IsAnalysisError(c))
				{
					if (((NonConformityIssue)(c as ConNonconformityBase)).Severity == NonConformitySeverity.Error)
					{
						return false;
					}
				}
			}

			return true;
		}

		private static void CleanNonconformities(INonConformityIssues nonConformityIssues)
		{
			// Matches are collected first and removed afterwards, so the collection is not changed
			// while it is being enumerated.
			IList<INonConformityIssue> rem = new List<INonConformityIssue>();
			foreach (var c in nonConformityIssues.NonConformity)
			{
				if (ConnectionModelChecker.IsAnalysisError(c))
				{
					rem.Add(c);
				}
			}

			foreach (var r in rem)
			{
				nonConformityIssues.NonConformity.Remove(r);
			}
		}
		/// <summary>
		/// False if a timber grid contains a single fastener
		/// </summary>
		public static bool CheckTimberGrid(IConnectionModel connectionModel, ConnectionDataContract wsData, INonConformityIssues nonConformityIssues)
		{
			foreach (var grid in connectionModel.ConnectorGrids)
			{
				if (grid.Value != null)
				{
					IList<IConnector> con = grid.Value.Fasteners;
					// Only timber bolt grids are tested; a grid with exactly one fastener fails,
					// while empty grids pass.
					if (AnalysisModelCreatorOperations.IsTimberGrid(grid.Value as IBoltGrid) && con.Count == 1)
					{
						var op = OperationName(wsData.OpCommands, grid.Value.OperationId);
						AddNoncoformities(new AnalysisError(
								$"{Resources.TimberBoltWarn} - {op}"),
							nonConformityIssues);
						return false;
					}
				}
			}

			return true;
		}
		/// <summary>
		/// Check, if operation is in plate
		/// </summary>
		public static bool CheckConnectionGrids(IConnectionModel connectionModel, Dictionary<int, OpCommandData> opCommands, IDictionary<int, string> plateNames, INonConformityIssues nonConformityIssues)
		{
			// A factor of 1.0 keeps the spacing and edge limits at their plain geometric values.
			double operationTolerance = 1.0;
			foreach (var grid in connectionModel.ConnectorGrids)
			{
				if (grid.Value != null)
				{
					IFastenerGrid gr = grid.Value;

					//shear force not supported - blocked
					if (!CheckShearForce(gr))
					{
						var op = OperationName(opCommands, gr.OperationId);
						AddNoncoformities(new AnalysisErrorBoltGridOrContactShear(
							$"{op} - {Resources.ShearForceFriction}"),
							nonConformityIssues);
						return false;
					}

					IList<IConnector> con = grid.Value.Fasteners;
					// Keyed by UniqueId.
					Dictionary<int, IConnector> boltDictionary = con.ToDictionary(bolt => bolt.UniqueId);
					// Bolts
					if (con.Any())
					{
						// Zero bolt grade - material can be not initialized
						foreach (var c in con)
						{
							// Every fastener needs a non-zero fu; the first zero one fails the
							// whole grid.
							if (c.Properties.fu.IsEqual(0, 1e-10))
							{
								var opName = OperationName(opCommands, gr.OperationId);
								AddNoncoformities(new AnalysisError(
										$"{Resources.BadBoltGradeMaterial} - {opName}"),
									nonConformityIssues);
								return false;
							}
						}

						//---Bolts on plates

						double bh = ConnectionModelHelper.GetHoleRadius(gr);
						// Minimum centre spacing is four hole radii plus 0.0001 and minimum edge
						// distance is two radii plus 0.0001; e.g. a radius of 0.011 gives 0.0441
						// and 0.0221.
						double potreba0 = bh * operationTolerance * 2 * 2;
						double potreba1 = bh * operationTolerance * 2;
						potreba0 += 0.0001;
						potreba1 += 0.0001;
						var plate = gr.ConnectedParts[0].Plate;

						// Zero distance between 2 holes - bolts
						var boltsInGcs = ConnectionModelHelper.GetBoltsInGcs(con, gr, plate);
						// Each bolt may map to several points; every point of one bolt is compared
						// with every point of each other bolt, and each pair is visited in both
						// orders.
						foreach (var boltI in boltsInGcs)
						{
							foreach (var boltJ in boltsInGcs)
							{
								if (boltI.Key != boltJ.Key)
								{
									foreach (var pi in boltI.Value)
									{
										foreach (var pj in boltJ.Value)
										{
											if (GeomOperation.Distance(pi, pj) <= potreba0)
											{
												if (opCommands != null)
												{
													var opName = OperationName(opCommands, gr.OperationId);
													var desc = $"{ConModeler.Properties.Resources.ManOperationsTitle}:{opName}";

													string mem = string.Empty;
													if (ConnectionModelHelper.TryGetBeam(plate, connectionModel, out mem))
													{
														desc = $"{mem} - {plate.Name} {ConModeler.Properties.Resources.ManOperationsTitle}:{opName}";
													}

													AddNoncoformities(new AnalysisErrorClosedBolts(
															$"{Resources.ClosedBolts} - {desc}"),
														nonConformityIssues);
												}
												else
												{
													// With no operation commands, the issue is recorded
													// only when plateNames holds the plate; false is
													// returned either way.
													if (plateNames!= null && plateNames.TryGetValue(plate.UniqueId, out var name))
													{
														AddNoncoformities(new AnalysisErrorClosedBolts(
																$"{Resources.ClosedBolts} - {name}"),
															nonConformityIssues);

													}
												}

												return false;
											}
										}
									}
								}
							}
						}

						// bolts closer to the edge...
						foreach (var p in gr.ConnectedParts)
						{
							plate = p.Plate;
							IPolyLine3D polyl = new PolyLine3D();
							// Segments of 1e-4 or shorter are dropped before offsetting.
							foreach (var se in plate.Geometry.Outline.Segments)
							{
								if (GeomOperation.GetLength(se) > 1e-4)
								{
									polyl.Add(se);
								}
							}

							// A negative offset moves the outline inward by the edge distance,
							// leaving the region where bolt centres may lie.
							var offlines = GetOffset(plate.LCS, polyl, -potreba1);

							if (offlines.Any())
							{
								var boltsInGcs1 = ConnectionModelHelper.GetBoltsInGcs(con, gr, plate);
								foreach (var p3 in ConnectionModelHelper.GetBoltsInGcsInplate(boltsInGcs1, plate.LCS))
								{
									// Bolt points are moved into the plate's local axes and their
									// Z dropped, so the test is done in the plate plane.
									var ptrAnch1a = plate.LCS.TransformToLCS(p3);
									Point ptrAnch1 = new Point(ptrAnch1a.X, ptrAnch1a.Y);
									if (!IsInside(offlines, ptrAnch1))
									{
										AddNonconformity(connectionModel, opCommands, plateNames, gr.OperationId, plate, nonConformityIssues);
										return false;
									}
								}

							}
							//bolt is out of plate.. -> test for nonzero region inside...
							else if (polyl.Segments.Any())
							{
								AddNonconformity(connectionModel, opCommands, plateNames, gr.OperationId, plate, nonConformityIssues);
								return false;
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Records a closed-edge issue for the plate, labelled as in the bolt-spacing branch of
		/// CheckConnectionGrids; with no operation commands it records one only when plateNames
		/// holds the plate.
		/// </summary>
		private static void AddNonconformity(IConnectionModel connectionModel, Dictionary<int, OpCommandData> opCommands, IDictionary<int, string> plateNames, int operationId, IPlate plate, INonConformityIssues nonConformityIssues)
		{
			if (opCommands != null)
			{
				var opName = OperationName(opCommands, operationId);
				var desc = $"{ConModeler.Properties.Resources.ManOperationsTitle}:{opName}";
				if (plate.PartType == ConnectionPartType.ColumnPlate ||
					plate.PartType == ConnectionPartType.BasePlateWeld ||
					plate.PartType == ConnectionPartType.StiffenerWeld)
				{
					desc = $"{ConModeler.Properties.Resources.ManOperationsTitle}:{opName}";
				}

				string mem = string.Empty;
				// If the plate belongs to a member, the member and plate names replace the
				// operation-only label.
				if (ConnectionModelHelper.TryGetBeam(plate, connectionModel, out mem))
				{
					desc = $"{mem} - {plate.Name} {ConModeler.Properties.Resources.ManOperationsTitle}:{opName}";
				}

				AddNoncoformities(new AnalysisErroClosedEdge(
						$"{Resources.ClosedEdge} - {desc}"),
					nonConformityIssues);

			}
			else
			{
				if (plateNames != null && plateNames.TryGetValue(plate.UniqueId, out var name))
				{
					AddNoncoformities(new AnalysisErroClosedEdge($"{Resources.ClosedEdge} - {name}"), nonConformityIssues);
				}
			}

		}

		/// <summary>
		/// Only bearing and preloaded grids are tested; they fail when the inner shank length
		/// exceeds the total plate thickness by more than 0.003.
		/// </summary>
		public static bool CheckBoltGrip(IFastenerGrid grid)
		{
			double totalThk = 0.0;
			foreach (var cp in grid.ConnectedParts)
			{
				totalThk += cp.Plate.Thickness;
			}

			FasteningParamWrp fpBHAT = grid.Parameters as FasteningParamWrp;
			if (fpBHAT.BoltInteraction == BoltShearType.BearingBolt ||
				fpBHAT.BoltInteraction == BoltShearType.PreloadedInteraction)
			{
				if (grid.InnerLengthOfShank > totalThk + 0.003)
				{
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Bearing and preloaded grids always pass; any other grid fails when the shank exceeds
		/// total plate thickness plus 0.003, e.g. plates 0.02 and 0.015 with a shank of 0.04 exceed
		/// 0.038.
		/// </summary>
		private static bool CheckShearForce(IFastenerGrid grid)
		{
			double totalThk = 0.0;
			foreach (var cp in grid.ConnectedParts)
			{
				totalThk += cp.Plate.Thickness;
			}

			FasteningParamWrp fpBHAT = grid.Parameters as FasteningParamWrp;
			if (fpBHAT.BoltInteraction == BoltShearType.BearingBolt ||
				fpBHAT.BoltInteraction == BoltShearType.PreloadedInteraction)
			{
				return true;
			}

			if (grid.InnerLengthOfShank > totalThk + 0.003)
			{
				return false;
			}
			

			return true;
		}

		/// <summary>
		/// A point passes when any one of the offset regions contains it; an empty list always
		/// gives false.
		/// </summary>
		private static bool IsInside(IList<IRegion2D> offlines, Point wpt)
		{
			foreach (var il in offlines)
			{
				if (CI.Geometry2D.PointInsideRegion2D.IsInside(il, ref wpt, true))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the hole centre, and for the first plate (ipl 0) of a slotted hole also two
		/// points at ±2·radius·SizeFactor along the slot direction; e.g. radius 0.01 and factor 1.5
		/// put them 0.03 away.
		/// </summary>
		private static IList<IPoint3D> HolePoints(int ipl, IMatrix44 lcsb, IPoint3D pt, IConnector connector, double radius)
		{
			IList<IPoint3D> points = new List<IPoint3D>();
			points.Add(pt);
			if (ipl == 0 && connector.Properties.SizeFactor > 1.0)
			{
				var lcs = new Matrix44(lcsb);
				lcs.Origin = pt;
				lcs.Rotate(connector.Properties.SlottedHoleAngle, lcs.AxisZ);
				double dc = radius + radius;
				dc *= connector.Properties.SizeFactor;
				var pt0 = lcs.TransformToGCS((IPoint3D)new Point3D(dc, 0, 0));
				var pt1 = lcs.TransformToGCS((IPoint3D)new Point3D(-dc, 0, 0));
				points.Add(pt0);
				points.Add(pt1);
			}

			return points;
		}

		/// <summary>
		/// Factors of 1.0 or below are replaced by 1.0.
		/// </summary>
		private static double SizeFactor(IConnector connector)
		{
			if (connector.Properties.SizeFactor > 1.0)
			{
				return connector.Properties.SizeFactor;
			}

			return 1.0;
		}

		/// <summary>
		/// A null map or unknown operation id gives an empty name, so messages still build.
		/// </summary>
		private static string OperationName(Dictionary<int, OpCommandData> opCommands, int operationId)
		{
			if (opCommands != null && opCommands.TryGetValue(operationId, out var op))
			{
				return op.Name;
			}

			return string.Empty;
		}

		private static IList<IRegion2D> GetOffset(IMatrix44 lcs, IPolyLine3D outline, double offset)
		{
			IList<IRegion2D> polys = new List<IRegion2D>();
			var p2d = GeomOperation.ConvertTo2D(lcs as Matrix44, outline);
			// The 2D outline is closed before the region is built.
			p2d.Close();
			var r = GeomTools2D.CreateRegion2D(p2d);
			OffsetController offsettir = new OffsetController();
			// Miter joins on a closed polygon keep sharp plate corners; one input region can give
			// several offset polygons or none, and each becomes its own region.
			var offlines = offsettir.BuildOffset(r.Outline, offset, ClipperLib.JoinType.jtMiter,
				ClipperLib.EndType.etClosedPolygon);
			foreach (var of in offlines)
			{
				var toFit = GeomTools2D.CreateRegion2D(of);
				polys.Add(toFit);
			}

			return polys;
		}

		/// <summary>
		/// Removes segments shorter than 0.01 and closes the polyline again only if something was
		/// removed.
		/// </summary>
		private static void AdaptPolyLine(IPolyLine3D offLine)
		{
			IList<ISegment3D> removeSegs = new List<ISegment3D>();
			for (int i = 0; i < offLine.Count; i++)
			{
				var seg = offLine[i];
				if (GeomOperation.GetLength(seg) < 0.01)
				{
					removeSegs.Add(seg);
				}
			}

			if (removeSegs.Any())
			{
				foreach (var se in removeSegs)
				{
					offLine.Remove(se);
				}

				offLine.Close();
			}
		}

		private static void DebugWrite(IPolyLine3D pline)
		{
		}

		/// <summary>
		/// Marks bolt result rows instead of recording issues: a bolt too near another bolt or a
		/// plate edge gets CheckStatus and Detailing set to false and a message naming the pair or
		/// the plate.
		/// </summary>
		public static void CheckConnectionGridsForTable(IConnectionModel connectionModel, IConnectionSetup connectionSetup, SyneLin.ConnectionCalculator.ICalculator connectionCalculator, Dictionary<int, BoltCheckResData> boltCheckDatas)
		{
			foreach (var grid in connectionModel.ConnectorGrids)
			{
				if (grid.Value != null)
				{
					IFastenerGrid gr = grid.Value;
					IList<IConnector> con = grid.Value.Fasteners;
					if (con.Any())
					{
						//------potrebna vzdialenost 
						double bh = connectionCalculator.DistanceDiameterBetween(
							con[0].Properties.Diameter,
							con[0].Properties.BoreHole,
							connectionSetup.DistanceDiameterBetween);

						//Zero distance between 2 holes - bolts
						var plate = gr.ConnectedParts[0].Plate;
						var boltInMilmeters =
							ConnectionModelHelper.GetBoltsInGcs(con, gr, plate);
						var keyMelbolts = boltInMilmeters.Keys.ToList();
						foreach (var boltI in boltInMilmeters)
						{
							foreach (var pi in boltI.Value)
							{
								foreach (var boltJ in boltInMilmeters)
								{
									if (boltI.Key != boltJ.Key)
									{
										foreach (var pj in boltJ.Value)
										{
											if (GeomOperation.Distance(pi, pj) <= bh)
											{
												// Only boltI's row is marked, but every pair is
												// visited in both orders, so both bolts of a close
												// pair end up marked.
												if (boltCheckDatas.TryGetValue(boltI.Key, out var bridb))
												{
													bridb.CheckStatus = false;
													bridb.Detailing = false;
													bridb.DetailingMsg = $"B{boltI.Key} - B{boltJ.Key}";
												}
											}
										}
									}
								}
							}
						}

						//------bolts closer to edge

						double edgemod = connectionCalculator.DistanceDiameterEdge(
																con[0].Properties.Diameter,
																con[0].Properties.BoreHole,
																connectionSetup.DistanceDiameterEdge);

						foreach (var p in gr.ConnectedParts)
						{
							plate = p.Plate;
							boltInMilmeters = ConnectionModelHelper.GetBoltsInGcs(con, gr, plate);

							//check edges
							IPolyLine3D polyl = new PolyLine3D();
							foreach (var se in plate.Geometry.Outline.Segments)
							{
								if (GeomOperation.GetLength(se) > 1e-4)
								{
									polyl.Add(se);
								}
							}

							var offlines = GetOffset(plate.LCS, polyl, -edgemod);

							if (offlines.Any())
							{
								var boltInPlatePts =
									ConnectionModelHelper.GetBoltsInGcsInplate(boltInMilmeters, plate.LCS);

								foreach (var p3 in boltInPlatePts)
								{
									var ptrAnch1a = plate.LCS.TransformToLCS(p3);
									Point ptrAnch1 = new Point(ptrAnch1a.X, ptrAnch1a.Y);
									if (!IsInside(offlines, ptrAnch1))
									{
										// The row is found through the Id carried by the point;
										// the plate name is used unless the plate is a column,
										// base-plate-weld or stiffener-weld part.
										int id = ((p3 as Point3D).Id);
										if (boltCheckDatas.TryGetValue(id, out var bridb))
										{
											var partName = plate.Name;
											if (plate.PartType == ConnectionPartType.ColumnPlate ||
												plate.PartType == ConnectionPartType.BasePlateWeld ||
												plate.PartType == ConnectionPartType.StiffenerWeld)
											{
												partName = plate.GetPartTypeNameShortWithSequence();
											}

											bridb.CheckStatus = false;
											bridb.Detailing = false;
											bridb.DetailingMsg = $"B{id} - {partName}";
										}
									}
								}
							}
						}
					}
				}
			}
		}

		public static void AddNoncoformities(ConNonconformityBase nonconformity,
			INonConformityIssues nonConformityIssues)
		{
			// Severity is always set to Error here, which is what CheckAnalysisNonconformities
			// looks for.
			nonconformity.Severity = NonConformitySeverity.Error;
			nonConformityIssues.AddNonConformityIssue(nonconformity);
		}
	}
}
