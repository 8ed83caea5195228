/*
 * Recomputes the internal-force records of the load cases after a 1D member or its supports
 * change, and removes inclined staple or hanger bars whose anchor vertex has gone.
 * UpdateInternalForces_Member1D needs exactly one common reference line with at least one trimmed
 * member on it. It then projects every support onto each member's reference line and, depending on
 * the result, deletes all forces, keeps one force at a user position, or places start and end
 * forces at each support. Changes are not applied directly: each step adds WA, WC or WD records to
 * the shared addData list, and the ids of new forces come from one counter passed by ref through
 * UpdateInternalForce.
 */
using CI.Common;
using CI.CommonUI.Geometry;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.GraphicModel.Selection;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Convertor;
using SyneLin.DRDesign.Data;
using SyneLin.IdeaProject.Wrappers;
using SyneLin.WsBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DRDModeler.DRDPlugIn
{
	#region class DRDEditorItem

	public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
	{
		#region Internal Methods

		/// <summary>
		/// Update internal forces after modification of 1D member.
		/// </summary>
		/// <param name="addData">List of operations added to req</param>
		private string UpdateInternalForces_Member1D(List<WsDataRecord> addData)
		{
			// Passed as null, so GetCommonRefLines is not limited to any particular set of master
			// members.
			IList<int> masterMemberIdsSup = null;
			Member1DCommonRefLines refLines = ReinforcementHelper.GetCommonRefLines(this.DRDesignModel2D.Member, masterMemberIdsSup);
			if (refLines == null)
			{
				return null;
			}

			// Only a single common reference line is handled; with zero or several lines the
			// existing forces are left untouched.
			if (refLines.RefLines.Count != 1)
			{
				return null;
			}
			var refLine = refLines.RefLines.FirstOrDefault();
			var members = refLine.GetSortedMembesOnRefLine();
			if (members == null || members.Count == 0)
			{
				return null;
			}

			// members definition for refLine
			Dictionary<int, TrimMemberType> memberTrim = new Dictionary<int, TrimMemberType>();
			// One converter for the member command type is reused to turn every member geometry
			// record into Member1DData.
			var createOperation = myOwner.LibDataFactory.CreateType(SyneLin.DRDesign.DRDesignCmdTypes.CreateMember1DCommandGuid);

			// Only members on the chosen reference line with a trim type other than None are
			// recorded; the dictionary is keyed by geometry id.
			foreach (GeomData memberGeom in this.DataWs.Geometry.Values.Where(g => g.CommandId.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreateMember1DCommandGuid) == 0))
			{
				SyneLin.DRDesign.Data.Member1DData memberData = createOperation.ToDRD(memberGeom.Data, null) as SyneLin.DRDesign.Data.Member1DData;
				if (memberData != null && refLine.IsMemberOnRefLine(memberGeom.Id) && memberData.TrimMember != TrimMemberType.None)
				{
					memberTrim.Add(memberGeom.Id, memberData.TrimMember);
				}
			}

			// When no member on the line is trimmed, no internal forces are kept in any force load
			// case.
			if (memberTrim.Count == 0)
			{
				DeleteAllInternalForces(addData);
				return null;
			}

			// define supports positions
			Dictionary<int, IList<Tuple<double, IList<int>>>> supportPositions = new Dictionary<int, IList<Tuple<double, IList<int>>>>();
			IList<int> invalidSupports = new List<int>();
			// Support positions are collected for every member geometry whose reference line can
			// be found, keyed by member geometry id.
			foreach (GeomData memberGeom in this.DataWs.Geometry.Values.Where(g => g.CommandId.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreateMember1DCommandGuid) == 0))
			{
				IPolyLine2D memberRefLine = GetMemberRefLine(memberGeom.Id);
				if (memberRefLine != null)
				{
					// The chord runs from the polyline start to the end of its last segment, so
					// positions are measured along this straight vector and not along the curved
					// length.
					Vector refLineVect = new Vector(memberRefLine.Segments.LastOrDefault().EndPoint.X - memberRefLine.StartPoint.X, memberRefLine.Segments.LastOrDefault().EndPoint.Y - memberRefLine.StartPoint.Y);
					List<Tuple<double, IList<int>>> memberPos = new List<Tuple<double, IList<int>>>();

					// supports - Point or Distributed
					foreach (GeomData pointSupp in this.DataWs.Geometry.Values.Where(
						g => g.CommandId.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0 ||
						g.CommandId.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid) == 0 ||
						g.CommandId.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreateHangingCommandGuid) == 0 ||
						g.CommandId.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0))
					{
						// A support found in the model's Supports list is valid and is used at its
						// own point.
						var pointSupport = this.DRDesignModel2D.Member.Supports.FirstOrDefault(sup => sup.MasterComponentId == pointSupp.Id) as SyneLin.DRDesign.PointSupport2D;
						if (pointSupport != null)
						{
							AddSupportPointToList(memberPos, memberRefLine.StartPoint, refLineVect,
								pointSupport.Point.Point, pointSupp.Id);
						}
						else
						{
							// trimming support to member
							var dRModel2DNonConformity = this.DRDesignModel2D.Nonconformities.Nonconformities.FirstOrDefault(nc => nc.MasterComponentId == pointSupp.Id);
							// A support missing from Supports but present as a nonconformity is
							// still positioned, and it is also listed as invalid so its forces get
							// IsInvalid set.
							var suppData = dRModel2DNonConformity?.DataObject as PointSupport2D;
							if (suppData != null && suppData.Point != null)
							{
								AddSupportPointToList(memberPos, memberRefLine.StartPoint, refLineVect, suppData.Point.Point, pointSupp.Id);
								if (!invalidSupports.Contains(pointSupp.Id))
								{
									invalidSupports.Add(pointSupp.Id);
								}
							}
						}
					}

					// supports - Line or Linear
					foreach (GeomData lineSupp in this.DataWs.Geometry.Values.Where(
						g => g.CommandId.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreateLineSupportCommandGuid) == 0))
					{
						// Line supports are reduced to one point, the midpoint of their geometry
						// along its length.
						var lineSupport = this.DRDesignModel2D.Member.Supports.FirstOrDefault(sup => sup.MasterComponentId == lineSupp.Id) as SyneLin.DRDesign.LineSupport2D;
						if (lineSupport != null)
						{
							if (lineSupport.Line != null && lineSupport.Line.Geometry != null && GeomTools2D.GetPointOnPolyLine(lineSupport.Line.Geometry, lineSupport.Line.Geometry.Length / 2, out Point pt))
							{
								AddSupportPointToList(memberPos, memberRefLine.StartPoint, refLineVect, pt, lineSupp.Id);
							}
						}
						else
						{
							// trimming support to member
							var dRModel2DNonConformity = this.DRDesignModel2D.Nonconformities.Nonconformities.FirstOrDefault(nc => nc.MasterComponentId == lineSupp.Id);
							var suppData = dRModel2DNonConformity?.DataObject as LineSupport2D;
							// Same nonconformity fallback as for point supports: the midpoint is
							// used and the support is marked invalid.
							if (suppData != null && suppData.Line != null && suppData.Line.Geometry != null && GeomTools2D.GetPointOnPolyLine(suppData.Line.Geometry, suppData.Line.Geometry.Length / 2, out Point pt))
							{
								AddSupportPointToList(memberPos, memberRefLine.StartPoint, refLineVect, pt, lineSupp.Id);
								if (!invalidSupports.Contains(lineSupp.Id))
								{
									invalidSupports.Add(lineSupp.Id);
								}
							}
						}
					}

					// Members with no support projecting onto them get no entry, so
					// supportPositions can stay empty even when supports exist.
					if (memberPos.Count > 0)
					{
						supportPositions.Add(memberGeom.Id, memberPos);
					}
				}
			}

			if (supportPositions.Count == 0)
			{
				// With no supports, a single trimmed member keeps one user-positioned force only
				// when its trim type is Integral; any other single trim type clears all forces.
				if (memberTrim.Count == 1)
				{
					if (memberTrim.FirstOrDefault().Value != TrimMemberType.Integral)
					{
						DeleteAllInternalForces(addData);
						return null;
					}
					else
					{
						UpdateInternalForcesInUserPosition(addData, members.FirstOrDefault());
					}
				}
				else
				{
					// With several trimmed members and no supports, a user-positioned force is
					// kept on the first sorted member of the line.
					UpdateInternalForcesInUserPosition(addData, members.FirstOrDefault());
				}
			}
			else
			{
				UpdateInternalForcesInSupport(addData, supportPositions, invalidSupports);
			}
			
			// Every path returns null; the result is only the records added to addData.
			return null;
		}

		/// <summary>
		/// Adds one support to a member's list of (distance from reference line start, support ids)
		/// entries, merging supports that fall at the same distance.
		/// </summary>
		private void AddSupportPointToList(IList<Tuple<double, IList<int>>> memberPos, Point refLineStart, Vector refLineVect, Point pointToLine, int supportId)
		{
			// The value is used as a ratio along refLineVect; it is multiplied by the vector
			// length below to get a distance.
			double suppAbsPosRatio = Funcs2D.PointToLine(refLineStart, refLineVect, pointToLine);

			// is supp on refLine
			if (suppAbsPosRatio.IsGreaterOrEqual(0, 1e-06) && suppAbsPosRatio.IsLesserOrEqual(1, 0.001))
			{
				double suppAbsPos = refLineVect.Length * suppAbsPosRatio;

				// Supports within DPointSame of an existing distance join that entry's id list, so
				// one position can carry several support ids.
				if (memberPos.Any(t => t.Item1.IsEqual(suppAbsPos, Donator.GiCL2DParams.DPointSame)))
				{
					memberPos.FirstOrDefault(t => t.Item1.IsEqual(suppAbsPos, Donator.GiCL2DParams.DPointSame)).Item2.Add(supportId);
				}
				else
				{
					memberPos.Add(new Tuple<double, IList<int>>(suppAbsPos, new List<int>() { supportId }));
				}
			}
		}

		/// <summary>
		/// Finds the reference line through the member part whose MasterComponentId matches, then
		/// the group with the same MasterComponentId and its Member1DAttribute.
		/// </summary>
		private IPolyLine2D GetMemberRefLine(int masterOperationId)
		{
			var part = this.DRDesignModel2D.Member.Parts.FirstOrDefault(p => p.MasterComponentId == masterOperationId);
			var group = part != null ? this.DRDesignModel2D.Member.Groups.FirstOrDefault(g => part.MasterComponentId == g.MasterComponentId) : null;
			var memberAttr = group != null ? group.GetAttribute<SyneLin.DRDesign.Member1DAttribute>() : null;

			// A missing attribute, a null line or a line with no segments all give null, and
			// callers skip that member.
			if (memberAttr != null && memberAttr.ReferenceLine != null && memberAttr.ReferenceLine.Segments.Count > 0)
			{
				return memberAttr.ReferenceLine;
			}

			return null;
		}

		/// <summary>
		/// Keeps exactly one User-type force per force load case, not tied to a support (support id
		/// 0).
		/// </summary>
		private void UpdateInternalForcesInUserPosition(List<WsDataRecord> addData, int masterOperationId)
		{
			// Ids for new forces continue from the highest existing force id, or from 0 when there
			// are none.
			int lastForcesId = myWsData.Forces.Count > 0 ? myWsData.Forces.Values.Max(f => f.Id) : 0;
			foreach (CalcCaseData calcCase in this.DataWs.Loads.Values.Where(c => c.CommandId.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0))
			{
				if (calcCase.LoadInputType == LoadInputType.Force)
				{
					// A copy of the case's list is taken, so the later comparison sees the ids as
					// they were before any update.
					List<int> origIntForces = calcCase.InternalForces != null ? new List<int>(calcCase.InternalForces) : new List<int>();
					List<int> updatedIntForces = new List<int>();

					List<InternalForcesData> hangerForces = new List<InternalForcesData>();
					foreach (int intForceId in origIntForces)
					{
						InternalForcesData intForce = this.DataWs.Forces.Values.FirstOrDefault(f => f.Id == intForceId);
						if (intForce != null)
						{
							hangerForces.Add(intForce);
						}
					}

                    // An invalid existing force keeps its own position; otherwise the user force
                    // sits at distance 0.
                    double absPosition = hangerForces.Any(f => f.IsInvalid) ? hangerForces.Find(f => f.IsInvalid).AbsPosition : 0;
					// invalidSupports is null here, so the user force is always saved as valid.
					int updatedIntForceId = this.UpdateInternalForce(addData, hangerForces, null, absPosition, masterOperationId, 0, InternalForcesPosType.User, ref lastForcesId);

					updatedIntForces.Add(updatedIntForceId);

					this.UpdateIntForcesInCalcCase(addData, calcCase, origIntForces, updatedIntForces);
				}
			}
		}

		/// <summary>
		/// Rebuilds each force load case's forces from the support positions, one force per side of
		/// each support.
		/// </summary>
		private void UpdateInternalForcesInSupport(List<WsDataRecord> addData, IDictionary<int, IList<Tuple<double, IList<int>>>> supportPositions, IList<int> invalidSupports)
		{
			if (supportPositions == null || supportPositions.Count == 0)
			{
				return;
			}

			int lastForcesId = myWsData.Forces.Count > 0 ? myWsData.Forces.Values.Max(f => f.Id) : 0;
			// Only Force-input load cases are processed; displacement cases keep their force
			// lists.
			foreach (CalcCaseData calcCase in this.DataWs.Loads.Values.Where(c => c.CommandId.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0 && c.LoadInputType == LoadInputType.Force))
			{
				if (calcCase.LoadInputType != LoadInputType.Displacement)
				{
					List<int> origIntForces = calcCase.InternalForces != null ? new List<int>(calcCase.InternalForces) : new List<int>();
					List<int> updatedIntForces = new List<int>();

					List<InternalForcesData> hangerForces = new List<InternalForcesData>();
					foreach (int intForceId in origIntForces)
					{
						InternalForcesData intForce = this.DataWs.Forces.Values.FirstOrDefault(f => f.Id == intForceId);
						if (intForce != null)
						{
							hangerForces.Add(intForce);
						}
					}


					// member ids on refline
					foreach (KeyValuePair<int, IList<Tuple<double, IList<int>>>> supportsOnMember in supportPositions)
					{
						int memberId = supportsOnMember.Key;
						IPolyLine2D memberRefLine = GetMemberRefLine(memberId);
						// Members whose reference line is missing or of zero length produce no
						// forces.
						if (memberRefLine != null && !memberRefLine.Length.IsZero(1e-06))
						{
							// supports on member
							foreach (Tuple<double, IList<int>> suppPos in supportsOnMember.Value.OrderBy(v => v.Item1))
							{
								// Existing forces match a position when their MasterComponentId is
								// any support id at that position; the first id becomes the owner
								// of new forces.
								IEnumerable<InternalForcesData> existForcesSupp = hangerForces.Where(f => f.MasterComponentId.IsEqualToAny(suppPos.Item2));
								int suppId = suppPos.Item2.FirstOrDefault();

								// start
								if (suppPos.Item1.IsGreater(0, 0.001))
								{
									int updatedIntForceStart = this.UpdateInternalForce(addData, existForcesSupp, invalidSupports, suppPos.Item1, memberId, suppId, InternalForcesPosType.ComponentStart, ref lastForcesId);
									updatedIntForces.Add(updatedIntForceStart);
								}

								// end
								if (suppPos.Item1.IsLesser(memberRefLine.Length, 0.001))
								{
									int updatedIntForceEnd = this.UpdateInternalForce(addData, existForcesSupp, invalidSupports, suppPos.Item1, memberId, suppId, InternalForcesPosType.ComponentEnd, ref lastForcesId);
									updatedIntForces.Add(updatedIntForceEnd);
								}
							}
						}
					}

					// Each case's list is compared once, after all members have been processed.
					this.UpdateIntForcesInCalcCase(addData, calcCase, origIntForces, updatedIntForces);

				}
			}
		}

		/// <summary>
		/// Writes the case only when the set of force ids has changed; a reordering of the same ids
		/// adds no record.
		/// </summary>
		private void UpdateIntForcesInCalcCase(List<WsDataRecord> addData, CalcCaseData calcCase, List<int> origIntForces, List<int> updatedIntForces)
		{
			// Sorted sequences are compared, so duplicates count: [3, 3] does not equal [3].
			if (!origIntForces.OrderBy(x => x).SequenceEqual(updatedIntForces.OrderBy(x => x)))
			{
				// new forces on hanger
				calcCase.InternalForces = new List<int>(updatedIntForces);
				addData.Add(new WsDataRecord() { Action = WsDataRecordAction.WC, Id = calcCase.Id, Type = "drdLoads", Value = calcCase });

				// delete orig forces
				if (origIntForces.Any(i => !updatedIntForces.Contains(i)))
				{
					foreach (int intDelId in origIntForces.Where(i => !updatedIntForces.Contains(i)))
					{
						addData.Add(new WsDataRecord() { Action = WsDataRecordAction.WD, Id = intDelId, Type = "drdIForces" });
					}
				}
			}
		}

		/// <summary>
		/// Returns the id of the force for one support and position type, reusing an existing
		/// record when possible and adding a new one otherwise.
		/// </summary>
		private int UpdateInternalForce(List<WsDataRecord> addData, IEnumerable<InternalForcesData> existForcesSupp, IList<int> invalidSupports, double absPosition, int masterOperationId, int supportId, InternalForcesPosType checkPositionType, ref int lastForcesId)
		{
			InternalForcesData supportInt = null;
			// update existing data
			if (existForcesSupp.Any(f => f.PositionType == checkPositionType))
			{
				IEnumerable<InternalForcesData> existIntForces = existForcesSupp.Where(f => f.PositionType == checkPositionType);

				// The record owned by supportId is preferred; forces of other supports at the same
				// position are only used in the fallback below.
				supportInt = existForcesSupp.FirstOrDefault(f => f.MasterComponentId == supportId && f.PositionType == checkPositionType);
                // If the owner's force equals a default InternalForce and other candidates of this
                // type exist, the first candidate with a non-default force is taken, keeping
                // values already entered.
                if (supportInt != null && supportInt.Force.Equals(new InternalForce()) && existIntForces.Count() > 1)
                {
					foreach (InternalForcesData otherExistInt in existIntForces)
					{
						if (!otherExistInt.Force.Equals(new InternalForce()))
						{
							supportInt = otherExistInt;
							break;
						}
					}
				}
			}

			// A force is invalid only when its support id is in invalidSupports; a null list means
			// valid.
			bool invalid = invalidSupports != null && invalidSupports.Any(i => i == supportId);
			if (supportInt != null)
			{
				// A WC record is added only when the beam, position (tolerance 1e-06) or invalid
				// flag differ; an unchanged force adds nothing but its id is still returned.
				if (supportInt.BeamId != masterOperationId || !supportInt.AbsPosition.IsEqual(absPosition, 1e-06)
					|| (supportInt.IsInvalid != invalid))
				{
					supportInt.BeamId = masterOperationId;
					supportInt.AbsPosition = absPosition;
					supportInt.IsInvalid = invalid;

					addData.Add(new WsDataRecord() { Action = WsDataRecordAction.WC, Id = supportInt.Id, Type = "drdIForces", Value = supportInt });
				}

				return supportInt.Id;
			}

			// create new data
			InternalForcesData newInt = new InternalForcesData
			{
				Id = ++lastForcesId,
				BeamId = masterOperationId,
				MasterComponentId = supportId,
				AbsPosition = absPosition,
				PositionType = checkPositionType,
				IsInvalid = invalid,
				CommandId = DRDesignCmdTypes.CreateInternalForceCommandGuid
			};

			addData.Add(new WsDataRecord() { Action = WsDataRecordAction.WA, Id = newInt.Id, Type = "drdIForces", Value = newInt });

			return newInt.Id;
		}

		/// <summary>
		/// Empties the force list of every Force-input load case, adding WD records only for ids
		/// still found in the force data.
		/// </summary>
		private void DeleteAllInternalForces(List<WsDataRecord> addData)
		{
			foreach (CalcCaseData calcCase in this.DataWs.Loads.Values.Where(c => c.CommandId.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0))
			{
				if (calcCase.LoadInputType == LoadInputType.Force)
				{
					if (calcCase.InternalForces != null && calcCase.InternalForces.Count > 0)
					{
						foreach (int intFId in calcCase.InternalForces)
						{
							if (this.DataWs.Forces.Values.Any(f => f.Id == intFId))
							{
								addData.Add(new WsDataRecord() { Action = WsDataRecordAction.WD, Id = intFId, Type = "drdIForces" });
							}
						}

						// edit Calc case
						calcCase.InternalForces = new List<int>();
						addData.Add(new WsDataRecord() { Action = WsDataRecordAction.WC, Id = calcCase.Id, Type = "drdLoads", Value = calcCase });
					}
				}
			}
		}

		/// <summary>
		/// Deletes staple and hanger inclined bars whose master point is no longer a concave vertex
		/// of the model; always returns null.
		/// </summary>
		private string UpdateInclinatedBar(List<WsDataRecord> addData)
		{
			if (DRDesignModel2D == null)
			{
				return null;
			}

			bool anyBar = this.DataWs.Reinforcements.Values.Any(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid) == 0);
			if (!anyBar)
			{
				// no inclined bars
				return null;
			}

			foreach (ReinforData reinData in this.DataWs.Reinforcements.Values.Where(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid) == 0))
			{
				var createInclBar = myOwner.LibDataFactory.CreateType(reinData.CommandId);
				InclinedReinfBarData barData = createInclBar.ToDRD(reinData.Data, null) as InclinedReinfBarData;
				if (barData != null)
				{
					if (barData.BarType == InclinedReinfBarType.Staple || barData.BarType == InclinedReinfBarType.Hanger)
					{
						// Only bars with a master component path are checked, and only while at
						// least one 1D member exists.
						if (!string.IsNullOrEmpty(barData.MasterComponentPath))
						{
							bool anyBeam = this.DataWs.Geometry.Values.Any(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
							if (anyBeam)
							{
								// When the model has no concave vertices, every checked bar is
								// deleted, because none can keep its anchor.
								IList<int> vertexIds = InclinedReinfBarLibCmd.GetConcaverVertexes(this.DRDesignModel2D);
								if (vertexIds != null && vertexIds.Count > 0)
								{
									if (!vertexIds.Contains(barData.MasterPoint))
									{
										addData.Add(new WsDataRecord() { Action = WsDataRecordAction.WD, Id = reinData.Id, Type = "drdReinforcement", Value = reinData });
									}
								}
								else
								{
									addData.Add(new WsDataRecord() { Action = WsDataRecordAction.WD, Id = reinData.Id, Type = "drdReinforcement", Value = reinData });
								}
							}
						}
					}
				}
			}

			return null;
		}

		#endregion Internal Methods
	}

	#endregion class DRDEditorItem
}
