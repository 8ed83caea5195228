#if !NoDynamicStructure
using ConModeler.Properties;
using ConnectionDataContract = SyneLin.Connections.Data.ConnectionData;
#if ConnectionPlugIn
using CI.CommunicationSupport.WPF;
using CI.ControlLibraryWpf.Controls;
using CI.ControlLibraryWpf.Controls.Dialogs;
#endif
using GALVENO;
using CI.Geometry3D;
using CI.Mathematics;
using SyneLin.Common;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SyneLin.ConnectionBuilder.LibCmd;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// FinPlateLibCmd2
	/// </summary>
	[Guid("1f8d42a4-4b1f-443f-877f-05c106305bd6")]
	public class FinPlateLibCmd2 : LibCommandItem<FinPlateData>
	{
		public enum myID
		{
			MainGroup,
			Member1,
			Member2,
			RelatedMember,
			ShapeGroup,
			ConnectionType,
			Gap,
			Overlap,
			TopSide,
			BottomSide,
			PositionCode,
			CreateNotch,
			NotchOffset,
			CutThrough,
			Version,
			Member1Part,
			RemainingPart,
		}
		/// <summary>
		/// Current version id
		/// </summary>
		private new const int CurrentVersion = 2;

		public FinPlateLibCmd2(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
		{
			myUnitsProvider ??= new UnitsProvider();
		}
		private static PlateDataSubLib basicPlateData = new PlateDataSubLib(0.01);
		#region static data
		private static ConnectorsSubLibCmd boltsData = new ConnectorsSubLibCmd(new UnitsProvider());
		private static ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(default(SyneLin.OpenModel.Parameters.PolarInputType), 0);
		private static WeldSubLibCmd2 weldData = new WeldSubLibCmd2();
		#endregion

		/// <summary>
		/// Defines commands
		/// </summary>
		/// <param name="def"></param>
		internal override void CreateMyDefine(LibItemDefine def)
		{
			var set = myContextProvider.ActualContext.Rounding;
			def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_FinPlate, string.Empty);
			def.AddObject((int)myID.Member1, Resources.Member, Resources.Cmd_FinPlateMemberTT, new SelectOpCmdProp(), true);
			def.AddEnum((int)myID.RemainingPart, Resources.Cmd_PltCut_RemainingPart, Resources.Cmd_PltCut_RemainingPartTT, default(AddedMemberPartCode), LibCmdDefines.AddedMemberPartPlusMininusDefine);
			def.AddObject((int)myID.Member1Part, Resources.Guss_MemberPlates, Resources.MemberPartCaption, new SelectOpCmdProp(), true);

			def.AddObject((int)myID.RelatedMember, Resources.ConnectedTo, Resources.Cmd_FinPlateRelatedToMemTT, new SelectOpCmdProp(), true);
			basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);
			def.AddEnum((int)myID.ConnectionType, Resources.ConnectionType, Resources.Cmd_FinPlateConnectionTypeTT, default(ConnectionType), LibCmdDefines.DefConnectionTypeBoltWeld);
			def.AddDouble((int)myID.Gap, Resources.Guss_Gap, Resources.FinPlate_GapTT, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.01, set), TypeUnit.Length);
			def.AddDouble((int)myID.Overlap, Resources.FinPlate_Overlap, Resources.FinPlate_OverlapTT, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.09, set), TypeUnit.Length);

			def.AddDouble((int)myID.TopSide, Resources.Cmd_BasePlate_OffsetTop, Resources.Cmd_BasePlate_OffsetTopTT, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(-0.03, set), TypeUnit.Length);
			def.AddDouble((int)myID.BottomSide, Resources.Cmd_BasePlate_OffsetBottom, Resources.Cmd_BasePlate_OffsetBottomTT, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(-0.04, set), TypeUnit.Length);

			def.AddEnum((int)myID.PositionCode, Resources.LocationCaption, string.Empty, PositionCode.Front, LibCmdDefines.FrontRearDefine);
			def.AddBool((int)myID.CreateNotch, Resources.Notch, Resources.NotchTT, false);
			def.AddDouble((int)myID.NotchOffset, Resources.NotchOffset, Resources.NotchOffsetTT, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.01, set), TypeUnit.Length);
			boltsData.AddMyDefine(def, default(Fastener), set);
			boltsData3.AddMyDefine(def, default(Fastener), 0.04, 0.0, set, ConnectorsSubLibCmd3.HeaderType.VerticalHorizontal);

			weldData.AddMyDefine(def, WeldTypeCode.DoubleFillet, Resources.PlateCaption, WeldTypeCode.Fillet, Resources.MemberCaption, Resources.FinToConnectedWeldTT, Resources.FinToMemberWeldTT, false, myContextProvider.ActualContext);

			def.AddInt((int)myID.Version, "Version", string.Empty);
		}
		/// <summary>
		/// Clean up or suppose default values
		/// </summary> 
		/// <param name="libData"> user data</param>
		/// <param name="context">Editor context</param>
		/// <param name="pDSettings"></param>
		/// <param name="cleanup">if true then it expects libData is not initialized</param>
		public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true)
		{
			ConnectionDataContract conData = context?.DataWs;
			if (conData is null)
				return;

			var currentOperationId = GetOperationID(libData);
			var member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
			var relatedMember = libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
			var localConnectedParts = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
			var realMember1 = localConnectedParts?.Find(b => b.OperationId == member1.ActualId);
			var realRelatedMember = localConnectedParts.FirstOrDefault(b => b.OperationId == relatedMember.ActualId);
			var realPlate = realMember1?.Plates.Values.FirstOrDefault();
			var realRelatedPlate = realRelatedMember?.Plates.Values.FirstOrDefault();

			bool isInch = pDSettings.PreferredRounding == CI.ApplicationSettings.PreDesign.PreferredRounding.Inch;

			WeldDataCmdProp.WeldTypeCode memberWeldType = WeldDataCmdProp.WeldTypeCode.Fillet;
			WeldDataCmdProp.WeldTypeCode plateWeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;

			var newPlateWeldSize = 0.00635;  // in m
			if (!isInch)
				newPlateWeldSize = 0.004;

			var newMemberWeldSize = newPlateWeldSize;

			var plateWeldThickness = isInch ? 0.0127 : 0.01; // m

			IPlate mainPlate = null;
			if (cleanup)
			{
				// fill GUI with structures
				mainPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.MainPlate);


				//treat weld on plate
				var plateWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, mainPlate, true).Item1;
				var newPlateWelds = plateWelds?.Where(w => realRelatedMember != null && w.ConnectedParts.Intersect(realRelatedMember.Plates.Values).Any());
				var newPlateWeld = newPlateWelds?.FirstOrDefault();
				(newPlateWeldSize, plateWeldThickness) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, newPlateWelds, null);
				newPlateWelds?.ForEach(w => w.Size = newPlateWeldSize);

				if (newPlateWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)newPlateWeld.WeldType))
					plateWeldType = newPlateWeld.WeldType;
				else
				{
					newPlateWeldSize = 0;
					plateWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
				}


				// treat weld on member
				var memberWelds = plateWelds;
				var newMemberWelds = memberWelds?.Where(w => realMember1 != null && w.ConnectedParts.Intersect(realMember1.Plates.Values).Any());
				var newMemberWeld = newMemberWelds?.FirstOrDefault();
				(newMemberWeldSize, plateWeldThickness) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, newMemberWelds, null);
				newMemberWelds?.ForEach(w => w.Size = newMemberWeldSize);

				if (newMemberWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)newMemberWeld.WeldType))
					memberWeldType = newMemberWeld.WeldType;
				else
				{
					newMemberWeldSize = 0.0;
					memberWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
				}

				plateWeldThickness = mainPlate != null && mainPlate.Thickness != 0.0 ? mainPlate.Thickness.Mround2(pDSettings.PrecisionRoundingPltThickness, "up") : (isInch ? 0.019049999999999997 : 0.015);
				if (mainPlate != null)
					mainPlate.Thickness = plateWeldThickness;
			}

			// member weld part
			libData.WriteWeld(memberWeldType, newMemberWeldSize, mainPlate ?? realPlate, realRelatedPlate, conData, 106);
			// plate weld part
			libData.WriteWeld(plateWeldType, newPlateWeldSize, mainPlate ?? realPlate, realRelatedPlate, conData, 105);
			libData.WritePlateThickness(plateWeldThickness, 151);
			libData.WriteMaterial((mainPlate as IWeldable)?.Material ?? (realPlate as IWeldable)?.Material, (realRelatedPlate as IWeldable)?.Material, 150);
		}

		/// <summary>
		///  update libData according to cmdData and context
		/// </summary>
		/// <param name="libData"> user data</param>
		/// <param name="cmdData"> new data from context</param>
		/// <param name="context"></param>  
		/// <param name="pDSettings"></param>
		public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings)
		{
			FinPlateData finPlateData = cmdData as FinPlateData;

			var currentOperationId = GetOperationID(libData);

			// first plate of beam with operationId 1
			var localConnectedParts = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
			var firstended = localConnectedParts.Where(b => !b.IsContinuous()).OrderBy(x => x.OperationId).Where(b => !b.IsTube()).FirstOrDefault(); // for end connected
			var firstContinuous = localConnectedParts.Where(b => b.IsContinuous()).OrderBy(x => x.OperationId).FirstOrDefault(); // for continuous members

			//set up input form
			var member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1); // this is an object of type SelectOpCmdProp x

			bool checkContinuous = firstended == null; // set which member type will be loaded with default values
													   // fill the first object id for end connected members
			if (firstended != null)
			{
				member1.ActualId = firstended.OperationId;
			}
			else if (firstContinuous != null)
			{
				member1.ActualId = firstContinuous.OperationId;
			}

			libData.WriteObject((int)myID.Member1, new SelectOpCmdProp { ActualId = member1.ActualId });

			// fill the plates of the 1st member with the default value
			var member1BeamData = localConnectedParts?.Find(b => b.OperationId == member1.ActualId);
			if (member1BeamData != null)
			{
				List<IPlate> member1Plates = GetMember1Plates(member1BeamData);
				var firstWeb = member1Plates.FirstOrDefault(p => p.PartType == ConnectionPartType.MainPlate) ?? member1Plates.FirstOrDefault(p => p.PartType == ConnectionPartType.Plate) ?? member1Plates.FirstOrDefault();
				if (firstWeb != null)
				{
					int i = member1Plates.FindIndex(p => p.Id == firstWeb.Id) + 1;
					libData.WriteObject((int)myID.Member1Part, new SelectOpCmdProp { ActualId = i });
				}
			}
			// fill the 2nd member with the default value
			var relatedMember = libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);// this is an object of type SelectOpCmdProp
			if (localConnectedParts.Count == 1)
			{
				relatedMember.ActualId = member1.ActualId;
			}
			else if (firstContinuous != null && localConnectedParts.Count(b => b.IsContinuous()) == localConnectedParts.Count)
			{
				// member 2 is continuous member in multi-members common node
				var firstContinous2nd = localConnectedParts.Where(b => b.IsContinuous()).OrderBy(x => x.OperationId).FirstOrDefault(b => b.OperationId != firstContinuous.OperationId);
				relatedMember.ActualId = firstContinous2nd.OperationId;

			}
			else if (firstended != null && localConnectedParts.Count(b => !b.IsContinuous()) == localConnectedParts.Count)
			{
				// member2 is end connected member in multi-members common node
				var firstEnded2nd = localConnectedParts.Where(b => !b.IsContinuous()).OrderBy(x => x.OperationId).FirstOrDefault(b => b.OperationId != firstended.OperationId);

				relatedMember.ActualId = firstEnded2nd.OperationId;
			}
			else
			{
				// IMHO the second member would be continuous member usually
				if (firstContinuous != null)
					relatedMember.ActualId = firstContinuous.OperationId;
			}
			libData.WriteObject((int)myID.RelatedMember, new SelectOpCmdProp { ActualId = relatedMember.ActualId });//update libData of GUI relatedMemeber

			// update fastening
			var boltsize = new List<ValueCount>();
			var numBolts = new List<ValueCount>();
			if (pDSettings.PreferredRounding == CI.ApplicationSettings.PreDesign.PreferredRounding.Inch)
				boltsize.Add(ValueCount.Create(0.0381, 1));
			else
				boltsize.Add(ValueCount.Create(0.04, 1));
			numBolts.Add(ValueCount.Create(0, 1));
			finPlateData.Fastening.Rows = NumberGroups.Create(boltsize);
			finPlateData.Fastening.Cols = NumberGroups.Create(numBolts);

			boltsData3.FromCM(libData, finPlateData.Fastening, context);
			CleanUpDefaultValues(libData, context, pDSettings, false);
		}


		internal override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
		{
			ret.UnVisibility[(int)myID.Version] = true;
			bool changed = false;

			var currentOperationId = GetOperationID(data);

			var plate1 = data.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
			var old2 = plate1.ActualId;
			LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, plate1, (int)myID.RelatedMember);

			changed = !(old2 == plate1.ActualId);

			var plate2 = data.ReadObject<SelectOpCmdProp>((int)myID.Member1);
			var old1 = plate2.ActualId;
			if (plate2.ActualId == 0 || plate2.ActualId == plate1.ActualId)
			{
				foreach (var beam in context.DataWs.Beams)
				{
					if (beam.Key != plate1.ActualId)
					{
						plate2.ActualId = beam.Key;
						changed = true;
						break;
					}
				}
			}
			LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, plate2, (int)myID.Member1);

			changed |= !(old1 == plate2.ActualId);

			if ((plate2.ActualId & 0x40000000) == 0)
				ret.UnVisibility[(int)myID.RemainingPart] = true;

			if (plate2.ActualId > 0)
			{
				var beam = context.ConnectionModel.BeamByOperationId(plate2.ActualId);
				List<IPlate> beamPlates = GetMember1Plates(beam);
				int i = 0;
				if (beamPlates.Count > 1)
				{
					var plateMax = beamPlates.MaxBy(p => GeomOperation.GetAreaDiscretized(p.Geometry.Outline));
					i = beamPlates.IndexOf(plateMax);
				}
				// SHS members - select axis of each part separately: V,H,Z,u
				SetPlateOfBeamFiltering(data, ret, (int)myID.Member1Part, beamPlates, (int)myID.Member1, false, i);
			}

			var tchanged = false;
			var tresult = basicPlateData.MyValidate(initialize, data, context, ret, ref tchanged);
			if (!string.IsNullOrEmpty(tresult))
			{
				ret.Message = tresult;
				return false;
			}

			changed |= tchanged;

			// custom gap offset
			if (!data.ReadBool((int)myID.CreateNotch))
				ret.UnVisibility[(int)myID.NotchOffset] = true;
			// connection type
			switch (data.ReadEnum<ConnectionType>((int)myID.ConnectionType))
			{
				case default(ConnectionType):
					boltsData.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.OnlyOneBolt, ref tchanged);
					boltsData3.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.OnlyOneBolt, ref tchanged);
					ret.UnVisibility[408] = true;
					weldData.SetPlateUnvisibility(true, data, ret.UnVisibility);
					break;
				case ConnectionType.Weld:
					boltsData.HideAll(ret.UnVisibility);
					boltsData3.HideAll(ret.UnVisibility);
					weldData.SetPlateUnvisibility(false, data, ret.UnVisibility);
					break;
			}

			weldData.MyValidate(initialize, data, context, ret, ref tchanged);
			changed |= tchanged;

			if (changed)
				ret.ResData = data;
			return true;
		}
		/// <summary>
		/// Works correctly with libData created by version > 1
		/// </summary>
		/// <param name="libData"></param>
		/// <param name="globalVersion"></param>
		public override void VersionUpdate(LibItemData libData, int globalVersion)
		{
			var myCurrentVersion = libData.ReadInt((int)myID.Version);
			weldData.VersionUpdate(libData, globalVersion);
			bool notify = false;
			if (globalVersion < 3)
			{
				notify = boltsData.UpdateCommaSeparatedValuesToSpaceSeparated(libData);
			}
			if (globalVersion < 6)
			{
				SelectOpCmdProp plate1Prop = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1Part);
				if (plate1Prop.ActualId < 1)
				{
					plate1Prop.ActualId = 1; // very first plate is selected
					libData.WriteObject((int)myID.Member1Part, plate1Prop);
					notify = true;
				}
			}
			if (globalVersion < 14)
			{
				ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, PlateSizeMethodTypes.OnlyOneBolt, default(Fastener));
				notify = true;
			}

			if (notify)
				libData.WriteInt((int)myID.Version, CurrentVersion);
		}

		/// <summary>
		/// Restore context from data
		/// </summary>
		/// <param name="libData"> user data</param>
		/// <param name="cmdData"> commands </param>
		/// <param name="context"></param>
		public override void FromCM(LibItemData libData, FinPlateData cmdData, IConnectionEditorContext context)
		{
			libData.WriteInt((int)myID.Version, 1);
			libData.WriteObject((int)myID.RelatedMember, new SelectOpCmdProp { ActualId = LibCommandItem<FinPlateData>.ParseBeamPath(cmdData.RelatedMember, context) });
			libData.WriteObject((int)myID.Member1, new SelectOpCmdProp { ActualId = LibCommandItem<FinPlateData>.ParseBeamPath(cmdData.Member1, context) });

			var plateId = 1; // the very first plate in the list by default
			if (cmdData.Member1Part != null && SyneLin.Connections.ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.Member1Part, out int beamId, out int parsedPlateId))
			{
				plateId = parsedPlateId;
				var beam = context.ConnectionModel.Beams?.Values.FirstOrDefault(b => b.OperationId == beamId);
				if (beam != null)
				{
					var beamPlates = GetMember1Plates(beam);
					plateId = beamPlates.FindIndex(p => p.Id == plateId) + 1;
				}
			}

			libData.WriteObject((int)myID.Member1Part, new SelectOpCmdProp { ActualId = plateId });
			libData.WriteEnum((int)myID.RemainingPart, cmdData.RemainingPart);

			basicPlateData.FromCM(libData, cmdData, context);
			libData.WriteEnum((int)myID.ConnectionType, cmdData.ConnectionType);
			libData.WriteDouble((int)myID.Gap, cmdData.Gap);
			libData.WriteDouble((int)myID.Overlap, cmdData.Overlap);
			libData.WriteDouble((int)myID.TopSide, cmdData.OffsetTop);
			libData.WriteDouble((int)myID.BottomSide, cmdData.OffsetBottom);
			libData.WriteEnum((int)myID.PositionCode, cmdData.PositionCode);
			libData.WriteBool((int)myID.CreateNotch, cmdData.CreateNotch);
			libData.WriteDouble((int)myID.NotchOffset, cmdData.NotchOffset);

			boltsData.FromCM(libData, cmdData.Anchoring, context);
			boltsData3.FromCM(libData, cmdData.Fastening, context);

			if (cmdData.IsWeld)
			{
				if (cmdData.MemberWeld != null)
					weldData.FromCM(libData, cmdData.PlateWeld, cmdData.MemberWeld, context);
			}
		}
		/// <summary>
		/// Store context to data
		/// </summary>
		/// <param name="cmdData"> commands </param>
		/// <param name="libData"> user data</param>
		/// <param name="context"></param>
		public override void ToCM(FinPlateData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			cmdData.RelatedMember = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember).ActualId, context);
			var member2 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
			cmdData.Member1 = LibCmdTools.GetBeamPathOrNull(member2.ActualId, context);


			// Plate1 fields
			// Write down the member and plate
			IConnectedBeam beamData2 = null;
			if (member2.ActualId > 0)
				beamData2 = context.ConnectionModel.BeamByOperationId(member2.ActualId);

			if (beamData2 != null)
			{
				var beamPlates = GetMember1Plates(beamData2);
				var plateId = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1Part).ActualId;
				if (plateId - 1 >= 0 && plateId - 1 < beamPlates.Count)
				{
					var plate = beamPlates[plateId - 1];
					cmdData.Member1Part = LibCmdTools.GetPlateOfBeamPath(member2.ActualId, plate.Id, context);
				}
			}
			cmdData.RemainingPart = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart);

			basicPlateData.ToCM(cmdData, libData, context);
			
			cmdData.ConnectionType = libData.ReadEnum<ConnectionType>((int)myID.ConnectionType);
			cmdData.Gap = libData.ReadDouble((int)myID.Gap);
			cmdData.Overlap = libData.ReadDouble((int)myID.Overlap);
			cmdData.OffsetTop = libData.ReadDouble((int)myID.TopSide);
			cmdData.OffsetBottom = libData.ReadDouble((int)myID.BottomSide);
			cmdData.PositionCode = libData.ReadEnum<PositionCode>((int)myID.PositionCode);

			cmdData.CreateNotch = libData.ReadBool((int)myID.CreateNotch);
			cmdData.NotchOffset = libData.ReadDouble((int)myID.NotchOffset);

			boltsData.ToCM(cmdData.Anchoring, libData, context, PlateSizeMethodTypes.OnlyOneBolt);
			if (boltsData3.IsFromOpenModel(libData))
			{
				boltsData3.ToCM(cmdData.Fastening, libData, context);
			}
			else
				cmdData.Fastening = null;
			if (cmdData.IsWeld)
			{
					weldData.ToCM(cmdData.PlateWeld, cmdData.MemberWeld, libData, context);
			}
		}

		private static List<IPlate> GetMember1Plates(IConnectedBeam beam)
		{
			if (beam == null)
				return new List<IPlate>(0);

			return beam.Plates.Values.Where(p => p.PartType != ConnectionPartType.MiterPlate).ToList();
		}
	}
}
#endif
