/*
 * Turns the beams of one connection descriptor into connection-editor data: each ordinary beam
 * becomes a segment entry in connectionData.Beams, and each added member becomes an operation
 * command in connectionData.OpCommands. Every beam's cuts then become a work-plane command
 * followed by a cut command that refers to that work plane by operation id. The methods share the
 * instance counters CurrentBeamId, OperationId and BeamShorteningInx, so the order in which they
 * are called decides the ids, names and which cut extends to its plane. They also fill the
 * descriptor's BeamIdMap and AllBeamOperationIdMap, which link source-model ids and assigned ids
 * back to the beam descriptors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

using GALVENO.StructModel.Analysis;
using GALVENO.StructModel.Common3D;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Fem.Model;

using CI.Geometry3D;

using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using CI.DataModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.Connections.Properties;
using SyneLin.WsLibCssService;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;
using SyneLin.MPRL;
using SyneLin.MPRL.Common;
using SyneLin.MPRL.Material;
using SyneLin.MPRL.Section;
using PrideZa.Diagnostics;

using ConModeler;
using ConModeler.Data;
using ConModeler.ConnectionPlugIn;

using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using Plane3D = CI.Geometry3D.Plane3D;

namespace PrideZa.OpenModelLink
{
	internal partial class IdeaConProjFactory : IDisposable
	{
		#region Methods

		/// <summary>
		/// Builds one segment per ordinary beam and then its cut operations, advancing the shared
		/// counters for every beam that gets through the filters. Beams skipped by a continue
		/// consume no ids.
		/// </summary>
		private void AddBeamsInConnection(ConnectionDescriptor conDescriptor, ConDataContract project, ConnData connectionData, IConnectionEditorContextProvider contextProvider = null)
		{
			// Cut planes are stored relative to this point, not in absolute coordinates.
			Point3D conCenter = conDescriptor.GetConnectionPoint();

			foreach (BeamDescriptor item in conDescriptor.Beams)
			{
				// Added and negative objects are left out here; added ones are handled by
				// AddAddedBeamsInConnection.
				if (item.BeamOM.IsAdded || item.BeamOM.IsNegativeObject)
					continue;

				IDesignMember designMember = item.Beam;
				// Only the first element of the first member is read, so the design member must
				// have at least one of each.
				IElement1D element = (designMember.Members[0] as IMember1D).Elements1D[0];

				// For newer open models the beam id comes from the design member. Otherwise
				// CurrentBeamId carries on from the previous beam.
				if (conDescriptor.OpenModel.Version > 1)
				{
					CurrentBeamId = designMember.Id;
				}

				// The check looks only at the first component of the begin cross-section.
				if (element.CrossSectionBegin.Components.Items[0].Material is IMatConcrete) // not supported yet
					continue;

				// The table pairs the material of every component of the begin cross-section with
				// its id, so hybrid sections get all their materials mapped.
				MaterialContainerConversionTable conversionTable = new MaterialContainerConversionTable();

				conversionTable.AddMaterialPair(element.CrossSectionBegin.Components.Items[0].Material, element.CrossSectionBegin.Components.Items[0].Material.Id);

				MaterialDescriptor matCss = MatProvider.GetSteelMaterial(
					element.CrossSectionBegin.Components.Items[0].Material,
					MaterialType.eN);

				if (element.CrossSectionBegin.Components.Items.Count > 1) // hybrid
				{
					for (int i = 1; i < element.CrossSectionBegin.Components.Items.Count; i++)
					{
						MaterialDescriptor tmpMat = MatProvider.GetSteelMaterial(
							element.CrossSectionBegin.Components.Items[i].Material,
							MaterialType.eN);

						conversionTable.AddMaterialPair(
							element.CrossSectionBegin.Components.Items[i].Material,
							element.CrossSectionBegin.Components.Items[i].Material.Id);
					}
				}

				ICrossSection iCrossSection = null;
				List<string> refCss = null;
				CssDescriptor css = GetCrossSection(project, CrossSections, designMember, matCss, conversionTable, out iCrossSection);
				// Without a resolved cross-section the beam is dropped before any data or ids are
				// registered.
				if (css == null)
					continue;

				ConModeler.ConnectionPlugIn.BeamData beamDataItem = ConModeler.ConnectionPlugIn.BeamData.Default;
				beamDataItem.Name = string.Format("{0} (1)", designMember.Name, CurrentBeamId);
				beamDataItem.Id = CurrentBeamId;
				beamDataItem.IsBearing =item.BeamOM.IsBearingMember; 
				beamDataItem.CommandId = ConnectionCmdTypes.CreateSegmentCommandGuid;

				SegmentLibCmd libCmd = new SegmentLibCmd(contextProvider);

				// When the beam has no blank-free OriginalModelId, the design member id in text
				// form is used, so the id-map key below is never empty.
				CreateSegmentCommandData crSgData = new CreateSegmentCommandData()
				{
					OriginalModelId = string.IsNullOrWhiteSpace(item.BeamOM.OriginalModelId) ? designMember.Id.ToString() : item.BeamOM.OriginalModelId,

					Length = 5,
					CrossSectionType = "#" + css.IdeaId,
				};

				// Values not listed keep the default of CreateSegmentCommandData.
				switch (item.ConnectedEnd)
				{
					case BeamEnd.eEnd:
						crSgData.InsertPointOnRefLine = 1;
						break;
					case BeamEnd.eMid:
						crSgData.InsertPointOnRefLine = 0.5;
						break;
					case BeamEnd.eStart:
						crSgData.InsertPointOnRefLine = 0;
						break;
				}

				crSgData.PlacementDefinition = PlacementDefinitionType.eBeam5Points;
				crSgData.DirVectX = item.LcsOriginalMatrix.AxisX.DirectionX;
				crSgData.DirVectY = item.LcsOriginalMatrix.AxisX.DirectionY;
				crSgData.DirVectZ = item.LcsOriginalMatrix.AxisX.DirectionZ;

				crSgData.LCSYVectX = item.LcsOriginalMatrix.AxisY.DirectionX;
				crSgData.LCSYVectY = item.LcsOriginalMatrix.AxisY.DirectionY;
				crSgData.LCSYVectZ = item.LcsOriginalMatrix.AxisY.DirectionZ;

				crSgData.LCSZVectX = item.LcsOriginalMatrix.AxisZ.DirectionX;
				crSgData.LCSZVectY = item.LcsOriginalMatrix.AxisZ.DirectionY;
				crSgData.LCSZVectZ = item.LcsOriginalMatrix.AxisZ.DirectionZ;

				// A compound section is marked so that its segment end depends on another member.
				if (iCrossSection != null && iCrossSection.CrossSectionType == CrossSectionType.eCompound)
				{
					crSgData.SegmentEndBehavior = BeamSegmentEndFlags.RequireOtherMember;
				}

				crSgData.MirrorY = item.BeamOM.MirrorY;
				crSgData.MirrorZ = false;

				// The centre-of-gravity offset in the beam's local axes. With MirrorZ fixed to
				// false, y is always -CoG.X; z is -CoG.Y unless mirrored about Y. For example, CoG
				// (0.05, 0.1) without mirroring gives (0, -0.05, -0.1).
				double x = 0;
				double y = (crSgData.MirrorZ ? 1 : -1) * css.CenterOfGravity.X;
				double z = (crSgData.MirrorY ? 1 : -1) * css.CenterOfGravity.Y;

				var vector = new Vector3D(x, y, z);
				
				// When the reference line is not at the centre of gravity, the offset is added to
				// the given eccentricity at both ends. With the example above and item
				// eccentricity (0.2, 0), the result is Y 0.15 and Z -0.1.
				if (!item.BeamOM.RefLineInCenterOfGravity)
				{
					crSgData.EccentricityEndY = crSgData.EccentricityBeginY = item.EccentricityY + vector.Y;
					crSgData.EccentricityEndZ = crSgData.EccentricityBeginZ = item.EccentricityZ + vector.Z;
				}
				else
				{
					crSgData.EccentricityEndY = crSgData.EccentricityBeginY = item.EccentricityY;
					crSgData.EccentricityEndZ = crSgData.EccentricityBeginZ = item.EccentricityZ;

					// In the centre-of-gravity case, a mirrored beam is shifted by half the Y
					// offset.
					if (crSgData.MirrorY)
					{
						crSgData.EccentricityEndY += vector.Y * 0.5d;
						crSgData.EccentricityBeginY += vector.Y * 0.5d;
					}
				}

				// The same offset, converted to global coordinates, is kept on the descriptor for
				// later use.
				item.CentOfGravityOffsetGCS = item.LcsOriginalMatrix.TransformToGCS(vector);

				if (!item.IsContinuous)
				{
					Vector3D eccentricity = new Vector3D(crSgData.EccentricityEndX, crSgData.EccentricityEndY, crSgData.EccentricityEndZ);
					eccentricity = item.LcsOriginalMatrix.TransformToGCS(eccentricity) / 0.001;
				}

				LibItemData itemData = libCmd.GetDefaultLibData();
				// The beam id is serialised into the library item so the segment carries its own
				// id.
				itemData.AddData = DataSerializer<IntParam>.WriteBIN(new IntParam() { Value = CurrentBeamId });

				libCmd.FromCM(itemData, crSgData);

				beamDataItem.Data = itemData;
				beamDataItem.Id = CurrentBeamId;

				// A blank name falls back to the resource label plus the beam id.
				if (string.IsNullOrWhiteSpace(item.Name))
				{
					beamDataItem.Name = string.Format("{0} {1}", SyneLin.Connections.Properties.Resources.BeamSegment, CurrentBeamId);
				}
				else
				{
					beamDataItem.Name = item.Name;
				}

				connectionData.Beams.Add(CurrentBeamId, beamDataItem);

				ideaLogger.LogDebug("Added " + beamDataItem.Name);

				// If several beams share an OriginalModelId, the first beam keeps the mapping.
				if (!conDescriptor.BeamIdMap.ContainsKey(crSgData.OriginalModelId))
				{
					conDescriptor.BeamIdMap.Add(crSgData.OriginalModelId, CurrentBeamId);
				}

				conDescriptor.AllBeamOperationIdMap.Add(CurrentBeamId, item);

				if (refCss != null)
				{
					foreach (var refMDetail in refCss)
					{
						if (!conDescriptor.BeamIdMap.ContainsKey(refMDetail))
							conDescriptor.BeamIdMap.Add(refMDetail, CurrentBeamId);
					}
				}

				// Both counters move on, so the next beam and the cut commands below get fresh
				// ids.
				OperationId += 1;
				CurrentBeamId += 1;



				// A beam connected at mid-length is not shortened, so its cuts are ignored.
				if (item.ConnectedEnd != BeamEnd.eMid)
				{
					foreach (var cut in item.BeamOM.Cuts.EnsureNotNull())
					{
						//creating Work Plane
						WorkPlaneCmd wpCmd = new WorkPlaneCmd(contextProvider);

						WorkPlaneData wpData = new WorkPlaneData()
						{
							Method = WorkPlaneInputMethod.ePointNVect
						};

						Vector3D nVector = new Vector3D()
						{
							X = cut.NormalVector.X,
							Y = cut.NormalVector.Y,
							Z = cut.NormalVector.Z
						};

						// The plane point is moved into coordinates relative to the connection
						// point.
						Vector3D pointOnPlane = new Point3D()
						{
							X = cut.PlanePoint.X,
							Y = cut.PlanePoint.Y,
							Z = cut.PlanePoint.Z

						} - conCenter;

						wpData.Plane = new Plane3D()
						{
							PointOnPlane = (Point3D)pointOnPlane,
							NormalVector = nVector
						};

						wpData.Param1 = nVector.X;
						wpData.Param2 = nVector.Y;
						wpData.Param3 = nVector.Z;

						// Each cut takes two operation ids, one for the work plane and one for the
						// cut. With OperationId 10, the plane gets 10, the cut gets 11, and the
						// next operation starts at 12.
						wpData.OperationId = OperationId;
						wpData.Method = WorkPlaneInputMethod.ePointNVect;

						LibItemData ldWp = wpCmd.GetDefaultLibData();
						wpCmd.FromCM(ldWp, wpData);

						OpCommandData dataWp = OpCommandData.Default;
						dataWp.Data = ldWp;
						dataWp.CommandId = ConnectionCmdTypes.WorkPlaneCommandGuid;
						dataWp.Id = OperationId;
						dataWp.Name = string.Format("Work plane {0}", BeamShorteningInx);

						connectionData.OpCommands.Add(OperationId, dataWp);

						OperationId += 1;

						//creating Cut by beam
						CutBeamLibCmd cutCmd = new CutBeamLibCmd(contextProvider);

						// BeamShorteningInx is a shared field that this method does not reset, so
						// only the first cut processed overall gets ExtendToPlane set to true.
						CutBeamData cutData = new CutBeamData()
						{
							ExtendToPlane = BeamShorteningInx == 1,		//if it is main member
							IsWeld = false,
							CuttingObjectPath = "WorkPlaneByOperationId(" + dataWp.Id + ")",
							ModifiedObjectPath = "BeamByOperationId(" + beamDataItem.Id + ")",
						};

						LibItemData ldCutBeam = cutCmd.GetDefaultLibData();
						cutCmd.FromCM(ldCutBeam, cutData);

						OpCommandData dataCl = OpCommandData.Default;
						dataCl.Data = ldCutBeam;
						dataCl.CommandId = ConnectionCmdTypes.CutBeamCommandGuid;
						dataCl.Id = OperationId;
						dataCl.Name = string.Format("Cut {0}", BeamShorteningInx);

						connectionData.OpCommands.Add(OperationId, dataCl);

						ideaLogger.LogDebug("Added " + dataCl.Name);

						OperationId += 1;
						BeamShorteningInx += 1;
					}
				}
			}
		}

		/// <summary>
		/// Builds an added-member command for each added beam and then its cuts. CurrentBeamId is
		/// reused here only to number the command names, starting again from 1.
		/// </summary>
		private void AddAddedBeamsInConnection(ConnectionDescriptor conDescriptor, ConDataContract project, ConnData connectionData, IMprlManager mprl, IConnectionEditorContextProvider contextProvider = null)
		{
			CurrentBeamId = 1;
			Point3D conCenter = conDescriptor.GetConnectionPoint();

			foreach (BeamDescriptor item in conDescriptor.AddedBeams)
			{
				if (!item.BeamOM.IsAdded || item.BeamOM.IsNegativeObject)
					continue;

				// Added members are identified by the operation id plus 2^30, which keeps them
				// apart from segment ids. With OperationId 7, id is 1073741831. This id is used in
				// the maps and in the cut's ModifiedObjectPath.
				int id = OperationId + (1 << 30);

				MaterialDescriptor matCss = MatProvider.GetSteelMaterial(
				item.Material,
				mprl,
				MaterialType.eN);

				ICrossSection iCrossSection = null;
				// Unlike the ordinary beams, the cross-section comes straight from the descriptor,
				// with no material conversion table.
				CssDescriptor css = GetCrossSection(project, CrossSections, item.CrossSection, matCss, out iCrossSection);
				if (css == null)
					continue;


				ConModeler.ConnectionPlugIn.AddedMemberCmd libCmd = new ConModeler.ConnectionPlugIn.AddedMemberCmd(contextProvider);
				AddedMemberData beamData = new AddedMemberData()
				{
					CrossSectionType = "#" + css.IdeaId,
					Length = item.Length,
					AddedMemberLen1 = item.Length,
					AddedMemberLen2 = 0,
					RotationRx = item.RotationX
				};

				switch (item.ConnectedEnd)
				{
					case BeamEnd.eEnd:
						beamData.InsertPointOnRefLine = 1;
						break;
					case BeamEnd.eMid:
						beamData.InsertPointOnRefLine = 0.5;
						break;
					case BeamEnd.eStart:
						beamData.InsertPointOnRefLine = 0;
						break;
				}

				beamData.PlacementDefinition = PlacementDefinitionType.eBeam5Points;
				beamData.DirVectX = item.LcsOriginalMatrix.AxisX.DirectionX;
				beamData.DirVectY = item.LcsOriginalMatrix.AxisX.DirectionY;
				beamData.DirVectZ = item.LcsOriginalMatrix.AxisX.DirectionZ;

				beamData.LCSYVectX = item.LcsOriginalMatrix.AxisY.DirectionX;
				beamData.LCSYVectY = item.LcsOriginalMatrix.AxisY.DirectionY;
				beamData.LCSYVectZ = item.LcsOriginalMatrix.AxisY.DirectionZ;

				beamData.LCSZVectX = item.LcsOriginalMatrix.AxisZ.DirectionX;
				beamData.LCSZVectY = item.LcsOriginalMatrix.AxisZ.DirectionY;
				beamData.LCSZVectZ = item.LcsOriginalMatrix.AxisZ.DirectionZ;

				beamData.MirrorY = false;
				beamData.MirrorZ = false;

				if (item.BeamOM.MirrorY)
				{
					beamData.MirrorY = true;
				}

				// MirrorZ starts out false, so an opposite orientation always sets it to true.
				// That flips the sign of the Y centre-of-gravity offset below.
				if (item.IsOpositeOrient)
				{
					beamData.MirrorZ = !beamData.MirrorZ;
				}

				Vector3D vector = new Vector3D(0, (beamData.MirrorZ ? 1 : -1) * css.CenterOfGravity.X,
									(beamData.MirrorY ? 1 : -1) * css.CenterOfGravity.Y);

				// The X eccentricity is taken as given; Y and Z are overwritten next. Only begin
				// eccentricities are set for added members.
				beamData.EccentricityBeginX = item.EccentricityX;
				beamData.EccentricityBeginY = item.EccentricityY;
				beamData.EccentricityBeginZ = item.EccentricityZ;

				if (!item.BeamOM.RefLineInCenterOfGravity)
				{
					beamData.EccentricityBeginY = item.EccentricityY + vector.Y;
					beamData.EccentricityBeginZ = item.EccentricityZ + vector.Z;
				}
				else
				{
					beamData.EccentricityBeginY = item.EccentricityY;
					beamData.EccentricityBeginZ = item.EccentricityZ;
				}

				item.CentOfGravityOffsetGCS = item.LcsOriginalMatrix.TransformToGCS(vector);

				beamData.InsertPtX = item.InsertPoint.X;
				beamData.InsertPtY = item.InsertPoint.Y;
				beamData.InsertPtZ = item.InsertPoint.Z;

				LibItemData itemData = libCmd.GetDefaultLibData();

				libCmd.FromCM(itemData, beamData);

                OpCommandData dataAdd = OpCommandData.Default;

                dataAdd.Data = itemData;
				// The command itself is keyed by the plain operation id, and the offset id is used
				// only in the maps and the cut's ModifiedObjectPath.
				dataAdd.Id = OperationId;
				dataAdd.Name = string.Format("{0} {1}", SyneLin.Connections.Properties.Resources.CmdName_AddedMemberHeader, CurrentBeamId);
				dataAdd.CommandId = ConnectionCmdTypes.AddedMemberCommandGuid;

				connectionData.OpCommands.Add(OperationId, dataAdd);

				// Beams without an OriginalModelId are not put into BeamIdMap but are still put
				// into AllBeamOperationIdMap.
				if (item.BeamOM.OriginalModelId != null && !conDescriptor.BeamIdMap.ContainsKey(item.BeamOM.OriginalModelId))
					conDescriptor.BeamIdMap.Add(item.BeamOM.OriginalModelId, id);
				conDescriptor.AllBeamOperationIdMap.Add(id, item);

				ideaLogger.LogDebug("Added " + dataAdd.Name);

				OperationId += 1;
				CurrentBeamId += 1;				

				foreach (var cut in item.BeamOM.Cuts.EnsureNotNull())
				{
					//creating Work Plane
					WorkPlaneCmd wpCmd = new WorkPlaneCmd(contextProvider);

					WorkPlaneData wpData = new WorkPlaneData()
					{
						Method = WorkPlaneInputMethod.ePointNVect
					};

					Vector3D nVector = new Vector3D()
					{
						X = cut.NormalVector.X,
						Y = cut.NormalVector.Y,
						Z = cut.NormalVector.Z
					};

					Point3D point = new Point3D()
					{
						X = cut.PlanePoint.X,
						Y = cut.PlanePoint.Y,
						Z = cut.PlanePoint.Z
					};

					// The work plane is relative to the connection point, like the ordinary beams.
					Vector3D pointOnPlane = point - conCenter;

					wpData.Plane = new Plane3D()
					{
						PointOnPlane = (Point3D)pointOnPlane,
						NormalVector = nVector
					};

					wpData.Param1 = nVector.X;
					wpData.Param2 = nVector.Y;
					wpData.Param3 = nVector.Z;

					wpData.OperationId = OperationId;
					wpData.Method = WorkPlaneInputMethod.ePointNVect;

					LibItemData ldWp = wpCmd.GetDefaultLibData();
					wpCmd.FromCM(ldWp, wpData);

					OpCommandData dataWp = OpCommandData.Default;
					dataWp.Data = ldWp;
					dataWp.CommandId = ConnectionCmdTypes.WorkPlaneCommandGuid;
					dataWp.Id = OperationId;
					dataWp.Name = string.Format("Work plane {0}", BeamShorteningInx);

					connectionData.OpCommands.Add(OperationId, dataWp);

					ideaLogger.LogDebug("Added " + dataWp.Name);

					OperationId += 1;

					//creating Cut by beam
					CutBeamLibCmd cutCmd = new CutBeamLibCmd(contextProvider);

					// The unshifted plane point is used here, together with the beam's StartPoint
					// and EndPoint, to work out which side of the beam is cut.
					Plane3D plane3D = new Plane3D()
					{
						PointOnPlane = point,
						NormalVector = nVector
					};

					CI.Geometry3D.Point3D st_b = item.StartPoint;
					CI.Geometry3D.Point3D en_b = item.EndPoint;
					// Intersects the beam's line, through the end point along the end-to-start
					// direction, with the cut plane. Both distances to that intersection are
					// measured to choose the part to remove.
					Point3D cross = plane3D.GetIntersection(en_b.ToMediaPoint(), (st_b - en_b).ToMediaVector());
					double StartPointToCross = ((cross.ToIndoPoint3D() as CI.Geometry3D.Point3D) - st_b).ToMediaVector().Length;
					double EndPointToCross = ((cross.ToIndoPoint3D() as CI.Geometry3D.Point3D) - en_b).ToMediaVector().Length;

					CutBeamData cutData = new CutBeamData()
					{
						ExtendToPlane = false,      // if is main member
						IsWeld = false,             // default value is true
						CuttingObjectPath = "WorkPlaneByOperationId(" + dataWp.Id + ")",
						ModifiedObjectPath = "BeamByOperationId(" + id + ")",
						CutPartOnMem1 = (StartPointToCross > EndPointToCross ? CutPart.eEndToCut : CutPart.eStartToCut),
					};

					LibItemData ldCutBeam = cutCmd.GetDefaultLibData();
					cutCmd.FromCM(ldCutBeam, cutData);

					OpCommandData dataCl = OpCommandData.Default;
					dataCl.Data = ldCutBeam;
					dataCl.CommandId = ConnectionCmdTypes.CutBeamCommandGuid;
					dataCl.Id = OperationId;
					dataCl.Name = string.Format("Cut {0}", BeamShorteningInx);

					connectionData.OpCommands.Add(OperationId, dataCl);

					ideaLogger.LogDebug("Added " + dataCl.Name);

					OperationId += 1;
					BeamShorteningInx += 1;

				}
			}
		}

		/// <summary>
		/// Adds solid plates and the member they're assigned to to be created.
		/// </summary>
		/// <param name="conDescriptor">An object describing the connection.</param>
		/// <param name="project">An object describing the project.</param>
		/// <param name="connectionData">An object the members and plates are to be added to.</param>
		/// <param name="mprl">A class providing materials and cross-sections defined in MPRL.</param>
		private void AddSolidInConnection(ConnectionDescriptor conDescriptor, ConDataContract project, ConnData connectionData, IMprlManager mprl, IConnectionEditorContextProvider contextProvider = null)
		{
			// CurrentBeamId is reset so the solid members are numbered from 1. Members are added
			// before the plates, and only AddSolidMember is given the connection point.
			CurrentBeamId = 1;
			Point3D conCenter = conDescriptor.GetConnectionPoint();
            //Solid members
            AddSolidMember(conDescriptor, project, connectionData, mprl, contextProvider, conCenter);
            //solid plates
            AddSolidPlate(conDescriptor, project, connectionData, mprl, contextProvider);
		}
				
		#endregion


	}
}
