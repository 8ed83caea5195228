/*
 * Builds, for each member of a chain, a list of internal-force sections caused by point loads,
 * with a matching list of relative positions. Members are walked in order, and the running force,
 * running moment and list of applied loads carry over from one member to the next. Each load adds
 * its own force and moment. The loads already applied add their moment r × F about the section
 * point. Extra sections are inserted at the positions from MemberLoadsFilter. Afterwards,
 * prestress forces from a time-dependent analysis history, if given, are added in place to each
 * section by exact match or linear interpolation.
 */
using GALVENO.Analysis;
using CI.Common;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
	public static partial class StructuralModelOperations
	{
		#region Private methods

		/// <summary>
		/// Returns a dictionary from member to sections. It also fills relativePositions, whose
		/// list is parallel to that member's section list (entry s is the position of section s).
		/// Because Dictionary.Add is used, relativePositions must not already hold any of these
		/// members, or Add throws.
		/// </summary>
		private static IDictionary<IMember1D, IList<IInternalForce>> PrimaryForcesLC(IList<IMember1D> members, IList<ILoadInPoint> loadsInPoint, IList<ILoadOnLine> loadsOnLine, IDictionary<IMember1D, IList<double>> relativePositions, bool postTen, IDictionary<IMember1D, IList<double>> membersPositions, ICssTdaResults tdaResult, IConstructionStage stage)
		{
			IDictionary<IMember1D, IList<IInternalForce>> primaryForcesLC = new Dictionary<IMember1D, IList<IInternalForce>>();

			IList<IMember1D> currentMembers;

			FilterCombinedMembers(members, out currentMembers); // if the model contains combined members, filter out the "ignored" members

			// The last kept member is where the chain ends, and its last load triggers the closing
			// sections and the loop break.
			IMember1D lastCurrentMember = currentMembers.LastOrDefault();

			if (lastCurrentMember == null)
			{
				// When filtering leaves no members, the result is empty and relativePositions is
				// left unchanged.
				return primaryForcesLC;
			}

			// Running force and moment of all loads applied so far, without the r × F moment of
			// those loads; both are shared across members.
			Vector3D legStartPreviousStage = new Vector3D();
			Vector3D legEndPreviousStage = new Vector3D();


			// Every load applied so far, across all members. Their positions are used to add the
			// moment r × F at each later section.
			IList<Tuple<ILoadInPoint, Vector3D>> loadsTotal = new List<Tuple<ILoadInPoint, Vector3D>>();

			foreach (IMember1D member in currentMembers)
			{
				IList<IInternalForce> internalForces = new List<IInternalForce>();
				primaryForcesLC.Add(member, internalForces);

				IList<double> relativePositionsThisMember = new List<double>();
				relativePositions.Add(member, relativePositionsThisMember);

				// The out dictionary maps a load index i to triples (previous position, current
				// position, loads), which give sections to emit before load i.
				IList<ILoadInPoint> loads = MemberLoadsFilter(member, loadsInPoint, loadsOnLine, membersPositions, out IDictionary<int, IList<Tuple<double, double, IList<ILoadInPoint>>>> loadsOnLinePerIFromCurrentMembers);

				ILoadInPoint lastLoad = loads.LastOrDefault();


				for (int i = 0; i < loads.Count; i++)
				{
					ILoadInPoint load = loads[i];
					double currentPosition = (load.Position as IPointOnLine).RelativeDistance;

					bool hasCurrentPositions = loadsOnLinePerIFromCurrentMembers.TryGetValue(i, out var currentPositions);

					// Defaults to 0, the member start, while no section has been recorded yet.
					double previousPosition = relativePositionsThisMember.Any() ? relativePositionsThisMember.Last() : 0;




					if (currentPositions != null)
					{
						foreach (Tuple<double, double, IList<ILoadInPoint>> tri in currentPositions)
						{
							double previousStagePosition = tri.Item1;
							double currentStagePosition = tri.Item2;

							// combination of the previous sections
							if (!IsEqual(previousPosition, previousStagePosition, 1.0E-10))
							{
								// A gap from the last recorded position gives a section at the
								// previous stage position that holds only the running values plus
								// the moment of the accumulated loads.
								Vector3D legStartOne = legStartPreviousStage;
								Vector3D legEndOne = legEndPreviousStage;
								Vector3D torque = new Vector3D();

								IPoint3D intersectionPoint = GetExactPoint(member.Line, previousStagePosition, true, true);

								// loads from the previous stage
								foreach (Tuple<ILoadInPoint, Vector3D> previousLoads in loadsTotal)
								{
									Vector3D previousForce = new Vector3D();

									previousForce.Set(previousLoads.Item1.Fx, previousLoads.Item1.Fy, previousLoads.Item1.Fz);

									IPoint3D loadPosition = previousLoads.Item1.Position;

									Vector3D r = Vector3D.Subtract(loadPosition, intersectionPoint);

									Vector3D previousTorque = new Vector3D();
									// Cross product r × F, where r runs from the section point to
									// the load. For example, Fz = -10 at (2,0,0) about the origin
									// gives (0, 20, 0).
									previousTorque.Set(
										-previousForce.Y * r.Z + previousForce.Z * r.Y,
										previousForce.X * r.Z - previousForce.Z * r.X,
										-previousForce.X * r.Y + previousForce.Y * r.X);

									torque = Vector3D.Add(torque, previousTorque);
								}

								Vector3D finalMoment = Vector3D.Add(legEndOne, torque);
								InternalForce FinalForce = InternalForce.Load(legStartOne, finalMoment, member, previousStagePosition);

								// add to results
								internalForces.Add(FinalForce);
								// The section list and the position list grow together, so their
								// indices stay paired.
								relativePositionsThisMember.Add(previousStagePosition);
							}

							// add section from the current stage
							Vector3D stageLoadsForceCurrentStage = new Vector3D();
							Vector3D stageLoadsMomentCurrentStage = new Vector3D();
							Vector3D stageTorqueCurrentStage = new Vector3D();

							// The stage section sums the stage loads' forces and moments directly,
							// plus r × F about this point for the stage loads and for all earlier
							// loads.
							IPoint3D currentPoint = GetExactPoint(member.Line, currentStagePosition, true, true);

							// loads from the current stage
							foreach (ILoadInPoint currentStageLoad in tri.Item3)
							{
								stageLoadsForceCurrentStage = Vector3D.Add(stageLoadsForceCurrentStage,
									new Vector3D(currentStageLoad.Fx, currentStageLoad.Fy, currentStageLoad.Fz));
								stageLoadsMomentCurrentStage = Vector3D.Add(stageLoadsMomentCurrentStage,
									new Vector3D(currentStageLoad.Mx, currentStageLoad.My, currentStageLoad.Mz));

								Vector3D r = Vector3D.Subtract(currentStageLoad.Position, currentPoint);

								Vector3D tor = new Vector3D();
								tor.Set(
									-currentStageLoad.Fy * r.Z + currentStageLoad.Fz * r.Y,
									currentStageLoad.Fx * r.Z - currentStageLoad.Fz * r.X,
									-currentStageLoad.Fx * r.Y + currentStageLoad.Fy * r.X);


								stageTorqueCurrentStage = Vector3D.Add(stageTorqueCurrentStage, tor);

							}

							Vector3D finalStageLoadsForce = Vector3D.Add(legStartPreviousStage, stageLoadsForceCurrentStage);
							Vector3D finaltStageLoadsMoment = Vector3D.Add(legEndPreviousStage, stageLoadsMomentCurrentStage);


							foreach (Tuple<ILoadInPoint, Vector3D> loadsCurrent in loadsTotal)
							{
								Vector3D force = new Vector3D();

								force.Set(loadsCurrent.Item1.Fx, loadsCurrent.Item1.Fy, loadsCurrent.Item1.Fz);

								Vector3D r = Vector3D.Subtract(loadsCurrent.Item1.Position, currentPoint);

								Vector3D previousTorque = new Vector3D();
								previousTorque.Set(
									-force.Y * r.Z + force.Z * r.Y,
									force.X * r.Z - force.Z * r.X,
									-force.X * r.Y + force.Y * r.X);

								stageTorqueCurrentStage = Vector3D.Add(stageTorqueCurrentStage, previousTorque);
							}

							Vector3D FinalStageMoment = Vector3D.Add(finaltStageLoadsMoment, stageTorqueCurrentStage);

							InternalForce stageForce = InternalForce.Load(finalStageLoadsForce, FinalStageMoment, member, currentStagePosition);

							internalForces.Add(stageForce);
							relativePositionsThisMember.Add(currentStagePosition);


							// add loads from current stage for next stages
							foreach (ILoadInPoint loadTemp in tri.Item3)
							{
								// The stage loads join the accumulated list so that later sections
								// include their lever-arm moment.
								loadsTotal.Add(Tuple.Create(loadTemp, stageTorqueCurrentStage));
							}

							// Only the direct sums are carried forward; the r × F moment is
							// recomputed at each later point from loadsTotal.
							legStartPreviousStage = finalStageLoadsForce;
							legEndPreviousStage = finaltStageLoadsMoment;

							// The next triple compares its start against this position to decide
							// whether a gap section is needed.
							previousPosition = currentStagePosition;
						}
					}

					Vector3D loadForceGlobal = new Vector3D();
					Vector3D loadMomentGlobal = new Vector3D();
					loadForceGlobal.Set(load.Fx, load.Fy, load.Fz);
					loadMomentGlobal.Set(load.Mx, load.My, load.Mz);

					// This is the value just after the load: running force plus this load. For
					// example, a running (0,0,-10) plus a load (0,0,-5) gives (0,0,-15).
					Vector3D loadForceIncludingPreviousLoads = Vector3D.Add(legStartPreviousStage, loadForceGlobal);
					Vector3D loadMomentIncludingPreviousLoads = Vector3D.Add(legEndPreviousStage, loadMomentGlobal);

					Vector3D inducedTorque = new Vector3D();
					IPoint3D loadPositionXYZ = load.Position;
					// The moment of earlier loads is taken about this load's point before the load
					// is added to loadsTotal, so the load never adds a moment about itself.
					foreach (Tuple<ILoadInPoint, Vector3D> previousLoads in loadsTotal)
					{
						Vector3D previousForce = new Vector3D();

						previousForce.Set(previousLoads.Item1.Fx, previousLoads.Item1.Fy, previousLoads.Item1.Fz);

						Vector3D r = Vector3D.Subtract(previousLoads.Item1.Position, loadPositionXYZ);

						Vector3D previousTorque = new Vector3D();
						previousTorque.Set(
							-previousForce.Y * r.Z + previousForce.Z * r.Y,
							previousForce.X * r.Z - previousForce.Z * r.X,
							-previousForce.X * r.Y + previousForce.Y * r.X);

						inducedTorque = Vector3D.Add(inducedTorque, previousTorque);
					}

					loadsTotal.Add(Tuple.Create(load, inducedTorque));

					Vector3D totalMoment = Vector3D.Add(loadMomentIncludingPreviousLoads, inducedTorque);

					InternalForce forceNow = InternalForce.Load(loadForceIncludingPreviousLoads, totalMoment, member, currentPosition);
					bool isFirst = loads.FirstOrDefault() == load;
					// At a new position, a section equal to the state just before the load is
					// stored. This gives the jump in the diagram. In the example above, (0,0,-10)
					// is stored at the load position and (0,0,-15) is stored 0.000001 further on.
					if (!isFirst && !IsEqual(currentPosition, previousPosition, 1.0E-10))
					{
						// Add section before.
						InternalForce forceBefore = InternalForce.Load(Vector3D.Subtract(loadForceIncludingPreviousLoads, loadForceGlobal), Vector3D.Subtract(totalMoment, loadMomentGlobal), member, currentPosition);
						internalForces.Add(forceBefore);
						relativePositionsThisMember.Add(currentPosition);
					}
					// The closing branch runs only once, for the last load of the last member, and
					// then leaves the load loop.
					if (member == lastCurrentMember && load == lastLoad)
					{
						if (IsEqual(currentPosition, previousPosition, 1.0E-10))
						{
							if (!IsZero(loadForceGlobal.Magnitude, 1.0E-09) || !IsZero(loadMomentGlobal.Magnitude, 1.0E-09))
							{
								// A load at the same point as the previous section is placed just
								// past it unless it sits at the member end 1.0.
								if (!IsEqual(currentPosition, 1.0, 1.0E-10))
								{
									internalForces.Add(forceNow);
									relativePositionsThisMember.Add(currentPosition + 0.000001);
								}
							}
						}
						else
						{
							internalForces.Add(forceNow);
							relativePositionsThisMember.Add(currentPosition);

						}

						// InternalForce may be 0 in the last section.
						if (!IsZero(forceNow) && !IsEqual(currentPosition, 1.0, 1.0E-10))
						{
							// A trailing zero section drops the diagram back to zero just past the
							// last load, unless that load is already at the end.
							forceNow = new InternalForce();
							internalForces.Add(forceNow);
							relativePositionsThisMember.Add(currentPosition + 0.000001);
						}

						break;
					}
					// The last load of a member that is not the final one stores no section of its
					// own, but its values still carry over.
					if (load != lastLoad)
					{
						internalForces.Add(forceNow);
						// The 0.000001 offset keeps this section just past the load point, after
						// the section at the point itself.
						double lastRelativePosition = (relativePositionsThisMember.Any() ? currentPosition + 0.000001 : currentPosition);
						relativePositionsThisMember.Add(lastRelativePosition);
						previousPosition = lastRelativePosition;
					}

					// The running values are updated without inducedTorque, which lives only in
					// the stored section.
					legStartPreviousStage = loadForceIncludingPreviousLoads;
					legEndPreviousStage = loadMomentIncludingPreviousLoads;
				}

				// prestress from tda
				if (tdaResult != null && stage != null)
				{
					// This runs only when both a result set and a stage are given. The history
					// positions are compared against absolute distances along the member.
					tdaResult.GetPrestressPropertyBeforeWithoutExternal(member.Id, stage.Id, out IList<ILoadingHistory> internalForcesHistory, out IList<double> loadingHistoryPosition);

					if (internalForcesHistory != null && loadingHistoryPosition != null)
					{
						int ts = internalForcesHistory.Count;
						bool isHistoryNotEmpty = internalForcesHistory.Any(h => h != null);

						if (isHistoryNotEmpty)
						{

							double legLen = member.Line.GetLength();

							int nInternalForces = internalForces.Count;
							for (int s = 0; s < nInternalForces; s++)
							{
								IInternalForce force = internalForces[s];
								// The relative position is converted to an absolute distance so it
								// can be matched against the history positions.
								double beta = relativePositionsThisMember[s] * legLen;
								for (int t = 0; t < ts; t++)
								{
									double ab = loadingHistoryPosition[t];
									// An exact match within 0.0001 adds that history entry and
									// stops the scan. A null entry, or one that is not an
									// InternalForce, stops the scan with nothing added.
									if (IsEqual(ab, beta, 0.0001))
									{
										if (internalForcesHistory[t] == null) break;

										InternalForce tdaInternalForce = internalForcesHistory[t].InternalForce as InternalForce;

										if (tdaInternalForce == null) break;

										(force as InternalForce).Add(tdaInternalForce);
										break;
									}
									else if (t < ts - 1)
									{
										double cd = loadingHistoryPosition[t + 1];

										// The section must lie strictly between two consecutive
										// history positions. Sections outside the covered range,
										// or matched to no bracket, are left unchanged.
										if (IsLess(ab, beta, 0.0001))
										{
											if (IsGreater(cd, beta, 0.0001))
											{
												if (internalForcesHistory[t] == null) break;
												if (internalForcesHistory[t + 1] == null) break;

												InternalForce bereInternalForceFrom = internalForcesHistory[t].InternalForce as InternalForce; // from
												InternalForce bereInternalForceTo = internalForcesHistory[t + 1].InternalForce as InternalForce; // to

												if (bereInternalForceFrom == null || bereInternalForceTo == null) break;

												// The fraction of the way from ab to cd. For
												// example, ab = 2, cd = 4 and beta = 3 give part =
												// 0.5, which is the midpoint of the two forces.
												double part = (beta - ab) / (cd - ab);

												// This is linear interpolation, from + (to − from) ·
												// part, and it is added to the existing section
												// object in place.
												InternalForce bere = Multiply((bereInternalForceTo - bereInternalForceFrom), part) + bereInternalForceFrom;

												(force as InternalForce).Add(bere);
												break;
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return primaryForcesLC;
		}

		#endregion
	}
}
