/*
 * Maps the settings of a timber gusset-plate connection operation between a flat, integer-keyed
 * LibItemData store and a TimberGussetPlateData object. CreateMyDefine lays out the editable
 * fields, MyValidate checks the member count and decides which fields are hidden, and ToCM and
 * FromCM copy values in each direction. InitializeOperation and CleanUpDefaultValues fill in the
 * reference members, plate material and plate thickness from the connection model. Plate fields go
 * through one PlateDataSubLib and each member's bolt grid through its own ConnectorsSubLibCmd3.
 * These helpers and the filtered beam list sit in static fields, so every instance of the class
 * shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ConModeler.Properties;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using CI.Mathematics;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using BoltShearType = SyneLin.Connections.Data.BoltShearType;

namespace ConModeler.ConnectionPlugIn
{
	[Guid("d4bf0fcb-30b0-4c9d-9d1c-36ea28671940")]
	public class TimberGussetPlateLibCmd : LibCommandItem<TimberGussetPlateData>
	{
		#region ID

		/// <summary>
		/// Member i (0 to 9) owns a header id of 6 + 2i and a beam selector id of 7 + 2i, which the
		/// loops address as BoltGridGroup1 + 2i and Beam1 + 2i; MyValidate also counts these names,
		/// so inserting or reordering entries shifts the range it hides.
		/// </summary>
		public enum myID
		{
			GussetPlateGroup = 0, // header
			CountOfMembers = 1,
			TimberGussetPlateType = 2,
			CountOfGussetPlates = 3,
			GussetPlateSurfaceOffset = 4,
			SinglePlateExtension = 5,
			BoltGridGroup1 = 6, // header
			Beam1 = 7,
			BoltGridGroup2 = 8,
			Beam2 = 9,
			BoltGridGroup3 = 10,
			Beam3 = 11,
			BoltGridGroup4 = 12,
			Beam4 = 13,
			BoltGridGroup5 = 14,
			Beam5 = 15,
			BoltGridGroup6 = 16,
			Beam6 = 17,
			BoltGridGroup7 = 18,
			Beam7 = 19,
			BoltGridGroup8 = 20,
			Beam8 = 21,
			BoltGridGroup9 = 22,
			Beam9 = 23,
			BoltGridGroup10 = 24,
			Beam10 = 25,
			ShearGroup = 26, // header
			ShearPlaneThread = 27, // default true
			BoltShearType = 28,
		}

		#endregion

		/// <summary>
		/// Upper bound on members; it sizes boltsDataCollection and is the limit checked in
		/// MyValidate and ToCM.
		/// </summary>
		private const int MaxItemsCount = 10;
		/// <summary>
		/// Base id of the bolt sub-libraries; member i uses a block starting at ShiftId + i*100,
		/// e.g. member index 3 starts at 1000300, which keeps their ids apart from the enum ids and
		/// from each other.
		/// </summary>
		private const int ShiftId = 1000000;
		/// <summary>
		/// Material and plate thickness are written under these fixed ids by CleanUpDefaultValues,
		/// and ToCM reads the material back from Mat1Id.
		/// </summary>
		private const int Mat1Id = 150;
		private const int Plate1ThicknessId = 151;
		static private PlateDataSubLib basicPlateData;
		private static WeldSubLibCmd myWeld;
		private static FilterSelectOpCmdProp comboBeams;
		/// <summary>
		/// One bolt sub-library per possible member, created once in the static constructor; index
		/// i serves member i.
		/// </summary>
		private static readonly List<ConnectorsSubLibCmd3> boltsDataCollection;

		public TimberGussetPlateLibCmd(IConnectionEditorContextProvider contextProvider)
			: base(contextProvider, null)
		{
			// A units provider is created only if none is set yet, so an existing one is kept.
			if (myUnitsProvider == null)
			{
				myUnitsProvider = new UnitsProvider();
			}
		}

		/// <summary>
		/// Builds the shared helpers once for the type; all ten bolt sub-libraries exist even when
		/// fewer members are used, and MyValidate hides the unused ones.
		/// </summary>
		static TimberGussetPlateLibCmd()
		{
			comboBeams = FilterSelectOpCmdProp.Default;

			boltsDataCollection = new List<ConnectorsSubLibCmd3>(MaxItemsCount);
			basicPlateData = new PlateDataSubLib(0.01);
			myWeld = new WeldSubLibCmd();

			for (int i = 0; i < MaxItemsCount; i++)
			{
				boltsDataCollection.Add(new ConnectorsSubLibCmd3(PolarInputType.Angle, ShiftId + (i * 100)));
			}
		}

		public override void CreateMyDefine(LibItemDefine def)
		{
			// Without a context the default rounding is used for all the sizes below.
			PreferredRounding rounding = default(PreferredRounding);
			if (myContextProvider != null && myContextProvider.ActualContext != null)
			{
				rounding = myContextProvider.ActualContext.Rounding;
			}

			double cm01 = DefaultSizeHelper.GetClosestDefaultSize(-0.01, rounding);
			double cm05 = DefaultSizeHelper.GetClosestDefaultSize(-0.05, rounding);
			double cm175 = DefaultSizeHelper.GetClosestDefaultSize(-0.175, rounding);
			double c3 = DefaultSizeHelper.GetClosestDefaultSize(0.03, rounding);
			double c6 = DefaultSizeHelper.GetClosestDefaultSize(0.06, rounding);
			double cm5 = DefaultSizeHelper.GetClosestDefaultSize(0.05, rounding);
			double cm7 = DefaultSizeHelper.GetClosestDefaultSize(0.07, rounding);
			double cm10 = DefaultSizeHelper.GetClosestDefaultSize(0.1, rounding);

			// Value patterns for the bolt rows of members 2 to 10, written as a plain value or as
			// "value*count"; the first member uses the spacing and edge patterns instead.
			NumberGroups allPossibleNumberOffsetsPlateX = NumberGroups.Create(new[]
							  {
						string.Format("{0}", cm5),
						string.Format("{0}*2", cm05)
						});

			NumberGroups allPossibleNumberOffsetsPlateY = NumberGroups.Create(new[]
							  {
						string.Format("{0}*3", cm5),
						});

			NumberGroups allPossibleNumberSpacing = NumberGroups.Create(new[]
							  {
						string.Format("{0}", cm5),
						string.Format("{0}*2", cm05)
						});

			NumberGroups allPossibleNumberEdge = NumberGroups.Create(new[]
				  {
						string.Format("{0}", cm175),
						string.Format("{0}*5", cm7)
				  });

			def.AddGroupe((int)myID.GussetPlateGroup, SyneLin.Connections.Properties.Resources.CmdName_TimberGussetPlateHeader, "");
			def.AddInt((int)myID.CountOfMembers, Resources.GUSST_CountOfMembers, Resources.GUSST_CountOfMembers, 2);
			def.AddEnum<TimberGussetPlateType>((int)myID.TimberGussetPlateType, Resources.CPLT_Plate_type, Resources.CPLT_Plate_type, TimberGussetPlateType.SinglePlate, LibCmdDefines.TimberGussetPlateTypeDefine);
			def.AddInt((int)myID.CountOfGussetPlates, Resources.GUSST_CountOfPlates, Resources.GUSST_CountOfPlates, 1);
			def.AddDouble((int)myID.GussetPlateSurfaceOffset, Resources.CPLT_SurfaceOffset, Resources.GUSST_SurfaceOffset_TT, cm01, TypeUnit.MilliMeter);
			def.AddDouble((int)myID.SinglePlateExtension, Resources.GUSST_SinglePltExtension, Resources.GUSST_SinglePltExtension_TT, cm10, TypeUnit.MilliMeter);

			// Plate fields are defined between the general group and the member groups, which
			// fixes their place in the definition order.
			basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);

			def.AddGroupe((int)myID.BoltGridGroup1, Resources.GUSST_RefMember, Resources.GUSST_RefMember_TT);
			def.AddObject((int)myID.Beam1, Resources.GUSST_Name, Resources.GUSST_Name_Ref_TT, new SelectOpCmdProp());
			// The first member is the reference member; unlike the others it gets the spacing and
			// edge patterns and 0 instead of c6 as the offset argument.
			boltsDataCollection[0].AddMyDefine(def, Fastener.SinglePlate, rounding, ConnectorsSubLibCmd3.HeaderType.RowsPositions, allPossibleNumberSpacing, allPossibleNumberEdge, false, 0, c3, false, UniqueType.Unique);

			// Adds header, beam selector and bolt fields for members 2 to 10; for i = 3 the ids
			// are 6 + 6 = 12 and 7 + 6 = 13, i.e. BoltGridGroup4 and Beam4.
			for (int i = 1; i < MaxItemsCount; i++)
			{
				def.AddGroupe((int)myID.BoltGridGroup1 + (i * 2), string.Format("{0} {1}", Resources.GUSST_Member, i), string.Format("{0} {1}", Resources.GUSST_Member_TT, i));
				def.AddObject((int)myID.Beam1 + (i * 2), Resources.GUSST_Name, string.Format("{0} {1}", Resources.GUSST_Name_Member_TT, i), new SelectOpCmdProp());
				boltsDataCollection[i].AddMyDefine(def, Fastener.SinglePlate, rounding, ConnectorsSubLibCmd3.HeaderType.RowsPositions, allPossibleNumberOffsetsPlateX, allPossibleNumberOffsetsPlateY, false, c6, c3, false, UniqueType.Unique);
			}

			def.AddGroupe((int)myID.ShearGroup, Resources.CPLT_ShearOnBgrids, Resources.CPLT_ShearOnBgrids);
			def.AddBool((int)myID.ShearPlaneThread, Resources.ShearPlaneThread, Resources.ShearPlaneThreadTT, true);
			def.AddEnum<BoltShearType>((int)myID.BoltShearType, Resources.Cmd_Bolt_ShearForceTransfer, Resources.Cmd_Bolt_ShearForceTransferTT, BoltShearType.OnShearSurface, LibCmdDefines.BoltShearTypes);
		}

		public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
		{
			// Without workspace data nothing is read or written.
			if (context?.DataWs == null)
			{
				return;
			}

			// TR rounding switches the defaults to 12.7 mm where other settings use 10 or 12 mm.
			bool round = pDSettings.PreferredRounding == PreferredRounding.TR;

			int currentOperationId = GetOperationID(libData);
			// Only non-timber beams of this operation are searched for a steel plate to take the
			// material from.
			List<IConnectedBeam> memberBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId) && !b.IsTimberSection()).ToList();

			IConnectedBeam mainBeam = memberBeams?.FirstOrDefault();
			IPlate mainBeamPlate = mainBeam?.Plates.Values.FirstOrDefault();
			// get target material
			if (mainBeamPlate == null)
			{
				// If that gives no plate, any steel plate in the connection model is used.
				mainBeamPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.Material is IMatSteel);
			}

			// This default survives only when cleanup is false; the cleanup branch replaces it.
			double defThick = round ? 12.7 / 1000d : 10 / 1000d;

			int currentMat = 0;
			MatOpCmdProp matProp = libData.ReadObject<MatOpCmdProp>(Mat1Id);

			IMatSteel matSteel = mainBeamPlate?.Material as IMatSteel;
			if (matSteel != null)
			{
				currentMat = matSteel.Id;
			}
			else
			{
				// The material is chosen in this order: steel of the found plate, first steel
				// material in the workspace, else the id already stored.
				currentMat = context.DataWs.Materials.Values.FirstOrDefault(ob => ob.IdMprl.Type == MaterialType.Steel)?.IdMprl?.Id ?? matProp.MatId;
			}
			matProp.MatId = currentMat;


			IPlate referencePlate = null;
			if (cleanup)
			{
				referencePlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.Plate);

				// With a reference plate of non-zero thickness, that thickness is rounded up to
				// the plate thickness precision; otherwise 12.7 mm under TR rounding or 12 mm.
				defThick = (referencePlate != null && referencePlate.Thickness != 0) ? referencePlate.Thickness.Mround2(pDSettings.PrecisionRoundingPltThickness, "up") : (round ? 12.7 / 1000d : 12 / 1000d);

				if (referencePlate != null)
				{
					// The rounded thickness is also set on the model plate, so cleanup changes the
					// connection model and not only the stored data.
					referencePlate.Thickness = defThick;
				}
			}

			libData.WritePlateThickness(defThick, Plate1ThicknessId);

			// When a reference plate exists, its material replaces the one chosen above.
			if (referencePlate == null)
			{
				libData.WriteObject(Mat1Id, matProp);
			}
			else
			{
				libData.WriteMaterial(referencePlate.Material, Mat1Id);
			}
		}

		public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
		{
			int currentOperationId = GetOperationID(libData);
			// Unlike CleanUpDefaultValues, only timber beams of this operation are considered
			// here.
			List<IConnectedBeam> memberBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId) && b.IsTimberSection()).ToList();

			IConnectedBeam continues = memberBeams.Find(b => b.IsContinuous());
			IConnectedBeam notContinues = memberBeams.Find(b => !b.IsContinuous());

			// A continuous timber member is preferred as reference; otherwise the first
			// non-continuous one is taken.
			IConnectedBeam referenceMeber = continues ?? notContinues;

			if (referenceMeber != null)
			{
				var beam1 = (int)myID.Beam1;
				libData.WriteObject(beam1, new SelectOpCmdProp
				{
					ActualId = referenceMeber.OperationId
				});
			}

			var beam2 = (int)myID.Beam2;

			// Stored count minus one is the number of members besides the reference; the second
			// beam is only filled in when this is exactly 1, as with the default count of 2.
			int countOfMembers = libData.ReadInt((int)myID.CountOfMembers) - 1;

			// First timber beam other than the reference; if no reference was found this is simply
			// the first timber beam.
			IConnectedBeam continue2 = memberBeams.Find(b => b != referenceMeber);
			if (countOfMembers == 1 && continue2 != null)
			{
				libData.WriteObject(beam2, new SelectOpCmdProp
				{
					ActualId = continue2.OperationId
				});
			}

			// With cleanup false no model plate is changed and the thickness written is the 12.7
			// mm or 10 mm default.
			CleanUpDefaultValues(libData, context, pDSettings, false);
		}

		public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
		{
			bool round = true;

			int countOfMembers = data.ReadInt((int)myID.CountOfMembers);

			// Counts outside 1 to 10 fail before any visibility is set.
			if (countOfMembers < 1 || countOfMembers > MaxItemsCount)
			{
				ret.Result = false;
				ret.Message = Resources.Cmd_CinGrid_ItemsCountErr;
				return ret.Result;
			}

			TimberGussetPlateType plateType = data.ReadEnum<TimberGussetPlateType>((int)myID.TimberGussetPlateType);
			int countOfPlates = data.ReadInt((int)myID.CountOfGussetPlates);

			if (plateType == TimberGussetPlateType.SinglePlate)
			{
				// The single-plate type needs no plate count, so that field is hidden.
				ret.UnVisibility.Add((int)myID.CountOfGussetPlates, true);
			}

			int currentOperationId = GetOperationID(data);

			List<IConnectedBeam> beamData = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

			// Rebuilt on each validation from the beams of this operation and then attached as the
			// filter of each active beam selector.
			comboBeams = FilterSelectOpCmdProp.Default;
			foreach (IConnectedBeam beam in beamData)
			{
				comboBeams.List.Add(new FilterSelectOpCmdProp.Rec()
				{
					Id = beam.OperationId,
					Name = beam.Name,
					EntityType = DataContract.EntityType.ConnectedBeam
				});
			}

			// cB is the id of Beam10: 29 enum names minus one gives the last id 28, minus the
			// three shear entries gives 25. cE is the beam selector id of the last active member;
			// with 2 members cE = 9 and ids 25 down to 10 are hidden, with 10 members nothing is.
			int cB = Enum.GetNames(typeof(myID)).Length - 1 - 3;
			int cE = 5 + (2 * countOfMembers);

			for (int i = cB; i > cE; i--)
			{
				WriteVisibility(ret.UnVisibility, i, true);
			}

			// Hides every field of the bolt sub-libraries beyond the member count, e.g. indices 9
			// down to 2 for 2 members.
			cB = MaxItemsCount;
			for (int i = cB; i > countOfMembers; i--)
			{
				boltsDataCollection[i - 1].HideAll(ret.UnVisibility);
			}

			// A non-empty message from the plate validation stops validation and returns false.
			string message = basicPlateData.MyValidate(initialize, data, context, ret, ref round);
			if (!string.IsNullOrEmpty(message))
			{
				ret.Message = message;
				return false;
			}

			bool isShearHole = data.ReadBool((int)myID.ShearPlaneThread);
			BoltShearType shearHoleType = data.ReadEnum<BoltShearType>((int)myID.BoltShearType);
			// For each active member the sub-library's own shear fields are hidden and filled from
			// the shared settings at ids 27 and 28, so one setting drives all members.
			for (int i = 0; i < countOfMembers; i++)
			{
				boltsDataCollection[i].MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.None, ref round, false);
				boltsDataCollection[i].HideShearProperties(ret.UnVisibility);
				boltsDataCollection[i].SetShearProperties(data, isShearHole, shearHoleType);
				ret.SetFiltering((int)myID.Beam1 + 2 * i, comboBeams);
			}

			SelectOpCmdProp selectedBeam = data.ReadObject<SelectOpCmdProp>((int)myID.Beam1);
			// With no beam selected, the first beam of the workspace is used for the continuity
			// check below.
			if (selectedBeam.ActualId == 0)
			{
				selectedBeam.ActualId = context.DataWs.Beams.First().Value.Id;
			}

			var ifDisable = context.ConnectionModel.BeamByOperationId(selectedBeam.ActualId);

			// The single-plate extension is shown only for a single member whose reference beam is
			// not continuous.
			if (countOfMembers > 1 || (ifDisable != null && ifDisable.IsContinuous()))
			{
				ret.UnVisibility.Add((int)myID.SinglePlateExtension, true);
			}
			else
			{
				ret.UnVisibility.Add((int)myID.SinglePlateExtension, false);
			}

			ret.ResData = data;
			return true;
		}

		public override void FromCM(LibItemData libData, TimberGussetPlateData cmdData, IConnectionEditorContext context)
		{
			int count = cmdData.CountOfMembers;

			var memberData = cmdData.TimberGussetMembers;
			// The member count and the member list must agree; otherwise an exception is thrown
			// before anything is written.
			if (count != memberData.Count)
				throw new NotImplementedException();

			libData.WriteInt((int)myID.CountOfMembers, count);
			libData.WriteInt((int)myID.CountOfGussetPlates, cmdData.CountOfGussetPlates);
			libData.WriteEnum((int)myID.TimberGussetPlateType, cmdData.TimberGussetPlateType);
			libData.WriteDouble((int)myID.GussetPlateSurfaceOffset, cmdData.GussetPlateSurfaceOffset);
			libData.WriteDouble((int)myID.SinglePlateExtension, cmdData.SinglePlateExtension);

			basicPlateData.FromCM(libData, cmdData, context);

			for (int i = 0; i < count; i++)
			{
				TimberGussetMemberData member = memberData[i];

				// The member path is resolved to a beam id and stored in that member's selector at
				// Beam1 + 2i.
				int id = ParseBeamPath(member.MemberPath, context);

				libData.WriteObject((int)myID.Beam1 + (i * 2), new SelectOpCmdProp { ActualId = id });
				boltsDataCollection[i].FromCM(libData, member.Fastening, context);
			}

			libData.WriteBool((int)myID.ShearPlaneThread, cmdData.ShearPlaneThread);
			libData.WriteEnum((int)myID.BoltShearType, cmdData.BoltShearType);

			// Editor data comes from the first member's fastening, so at least one member is
			// expected; it is stored at offset 402 in the bolt block of the last member, e.g.
			// 1000402 + 100 = 1000502 for 2 members.
			AnchoringEditorData2 anchorEditorData = memberData[0].Fastening?.EditorData;
			int indexGrid = count - 1;

			libData.WriteObject(1000402 + (indexGrid * 100), anchorEditorData);
		}

		public override void ToCM(TimberGussetPlateData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			int count = libData.ReadInt((int)myID.CountOfMembers);
			// With more than 10 members cmdData is left unchanged.
			if (count > MaxItemsCount)
				return;

			int numberOfPlates = libData.ReadInt((int)myID.CountOfGussetPlates);

			cmdData.CountOfMembers = count;
			cmdData.CountOfGussetPlates = numberOfPlates;
			cmdData.TimberGussetPlateType = libData.ReadEnum<TimberGussetPlateType>((int)myID.TimberGussetPlateType);
			cmdData.GussetPlateSurfaceOffset = libData.ReadDouble((int)myID.GussetPlateSurfaceOffset);
			cmdData.SinglePlateExtension = libData.ReadDouble((int)myID.SinglePlateExtension);

			basicPlateData.ToCM(cmdData, libData, context);

			MatOpCmdProp material = libData.ReadObject<MatOpCmdProp>(Mat1Id);
			// Material ids below 1 give no material name; others are written as "#" followed by
			// the id, e.g. "#7".
			if (material.MatId < 1)
			{
				cmdData.PlateMaterialName = null;
			}
			else
			{
				cmdData.PlateMaterialName = "#" + material.MatId.ToString();
			}

			List<TimberGussetMemberData> memberData = new List<TimberGussetMemberData>(count);
			for (int i = 0; i < count; i++)
			{
				int idBeam = libData.ReadObject<SelectOpCmdProp>((int)myID.Beam1 + (i * 2)).ActualId;

				string beamPath = LibCmdTools.GetBeamPath(idBeam, context);

				// check the count of members - only for 1 it is important!
				if (count == 1)
				{
					int currentOperationId = GetOperationID(libData);
					List<IConnectedBeam> beamData = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
					
					// the member wasn't match a phisical object
					if (beamData.Count > 0)
					{
						// get the operation ID of the beam
						SelectOpCmdWithFilterSwitchProp objectBeam = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.Beam1);

						// If the stored reference id matches none of the operation's beams, the
						// path of the first of those beams is used instead.
						if (beamData.Find(beam => beam.OperationId == objectBeam.ActualId) == null)
						{
							beamPath = LibCmdTools.GetBeamPath(beamData[0].Id, context);
						}
					}
					// nothing is created
					else if (beamData.Count == 0)
					{
						beamPath = string.Empty;
					}
				}

				TimberGussetMemberData member = new TimberGussetMemberData()
				{
					MemberPath = beamPath
				};

				ConnectorsSubLibCmd3 bolt = boltsDataCollection[i];
				// Fastening is created only when the bolt sub-library reports open-model data;
				// otherwise the member's Fastening stays unset.
				if (bolt.IsFromOpenModel(libData))
				{
					member.Fastening = new FasteningData();
					bolt.ToCM(member.Fastening, libData, context);
				}

				memberData.Add(member);
			}

			// The editor data is found as the last record of its type in the store, not by the id
			// FromCM writes, and is attached to the first member's fastening only when it holds
			// bolt grids.
			var dr = libData.Data.Values.LastOrDefault(i => i.Type == nameof(AnchoringEditorData2));
			AnchoringEditorData2 anchorEditorData = libData.ReadObject<AnchoringEditorData2>(dr.Id);

			if (anchorEditorData.BoltGrids.Count > 0)
			{
				memberData.First().Fastening.EditorData = anchorEditorData;
			}

			cmdData.TimberGussetMembers = memberData;
			// Shear settings are stored once for the whole connection, not per member.
			cmdData.ShearPlaneThread = libData.ReadBool((int)myID.ShearPlaneThread);
			cmdData.BoltShearType = libData.ReadEnum<BoltShearType>((int)myID.BoltShearType);
		}
	}
}
