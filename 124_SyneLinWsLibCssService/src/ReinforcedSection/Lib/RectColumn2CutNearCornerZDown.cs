/*
 * Defines a rectangular column reinforcement library item whose bar creator, a
 * ReinfCreatorSectRectColumn2CutNearBegEnd, is turned by Math.PI at construction. CreateMyDefine
 * and CreateLongReinfColumnDefine declare the editable fields and their defaults.
 * InitLongReinfColumnParameters copies the creator's current state into a LibItemData, and
 * SetLongReinfColumnParameters writes edited values back into the creator.
 * LongReinfDataColumnValidate checks the values and switches fields on or off, and
 * CorrectLongReinfDistance fills the Info fields with corrected distances. ID_Distance is
 * exchanged with the creator's GlobalReinfDistance in both directions, while
 * ID_GlobalReinfDistance is not passed to the creator here.
 */
using System;
using System.Collections.Generic;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.ReinforcedSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Common;
using SyneLin.WsLib;
using File = System.IO.File;

namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
	internal class RectColumn2CutNearCornerZDown : ReinfSectColumnItemBase
	{
		public RectColumn2CutNearCornerZDown()
		{
			// The creator is turned by Math.PI, half a turn, and the same angle is stored in
			// lcsRotation.
			this.reinfCreator = new ReinfCreatorSectRectColumn2CutNearBegEnd();
			((ReinfCreatorSectRectColumn2CutNearBegEnd)this.reinfCreator).Rotate(Math.PI);
			this.lcsRotation = Math.PI;

			// The value is in metres: 50 / 1000 = 0.05, and it becomes the default of
			// ID_GlobalReinfDistance.
			DefaultGlobalReinfDistance = 50.0 / 1000.0;		// 50 [mm]
		}
		
		public static Guid ID = ReinfSectItem_GUID.RectColumn2CutNearCornerZDown;

		#region Def

		/// <summary>
		/// These are the two choices passed to AddEnum for ID_BarDistanceType, where ExactDistance
		/// is the default.
		/// </summary>
		private static EnumRec<BarDistanceType>[] Def_BarDistanceType = new[]
		{
			new EnumRec<BarDistanceType>(BarDistanceType.ExactDistance,  ReinfSectDef.Def_BarDistanceType_ExactDistance()),
			new EnumRec<BarDistanceType>(BarDistanceType.RelativeDistance,  ReinfSectDef.Def_BarDistanceType_RelativeDistance())
		};

		/// <summary>
		/// Default value offered for the ID_Distance field in CreateLongReinfColumnDefine.
		/// </summary>
		protected double DefaultUserBarDistance { set; get; }
		
		protected override void CreateMyDefine(LibItemDefine def)
		{
			CreateRectangularColumnDefine(def);

			def.Add(FIT_ITEM_WEIGHT_TO_RC, ReinfSectDef.Def_FIT_ITEM_WEIGHT_TO_RC());
		}

		protected override bool MyValidate(LibItemData data, ValidateResult ret)
		{
			return RectColumnDataValidate(data, ret);
		}

		public override System.Windows.Media.Imaging.BitmapImage HelpPicture()
		{
			return new System.Windows.Media.Imaging.BitmapImage(new Uri(this.GetHelpPictureFiileName(), UriKind.Absolute));
		}

		/// <summary>
		/// Declares the longitudinal bar fields. The three bar counts start from the Default*
		/// counts, and the paint cover and global distance are lengths. The two Info fields start
		/// at 0.0 with an empty description, and CorrectLongReinfDistance later writes corrected
		/// values into them.
		/// </summary>
		protected override void CreateLongReinfColumnDefine(LibItemDefine def)
		{
			def.AddNumber(ID_BarDiameter, ReinfSectDef.Def_BarDiameter(), ReinfSectDef.Def_BarDiameter());
			def.AddInteger(ID_BarCountDownHT, ReinfSectDef.Def_LongReinfDefModel_BarCountDownHT(18), ReinfSectDef.Def_BarCountDownHT(), this.DefaultBarCountDownHT);
			def.AddInteger(ID_BarCountUpHT, ReinfSectDef.Def_LongReinfDefModel_BarCountUpHT(18), ReinfSectDef.Def_BarCountUpHT(), this.DefaultBarCountUpHT);
			def.AddInteger(ID_BarCountUpOrDownB, ReinfSectDef.Def_LongReinfDefModel_BarCountUpOrDownB(0), ReinfSectDef.Def_BarCountUpOrDownB(), this.DefaultBarCountUpOrDownB);

			def.AddNumber(ID_PaintCover, ReinfSectDef.Def_LongReinfDefModel_PaintCover(), ReinfSectDef.Def_PaintCover(), this.DefaultPaintCover, TypeUnit.Length);
			def.AddNumber(ID_GlobalReinfDistance, ReinfSectDef.Def_LongReinfDefModel_GlobalReinfDistance(), ReinfSectDef.Def_GlobalReinfDistance(), DefaultGlobalReinfDistance, TypeUnit.Length);
			def.AddEnum(ID_BarDistanceType, ReinfSectDef.Def_LongReinfDefModel_BarDistanceType(), ReinfSectDef.Def_BarDistanceType(), BarDistanceType.ExactDistance, Def_BarDistanceType);
            def.AddNumber(ID_Distance, ReinfSectDef.Def_LongReinfDefModel_FirstBarPosition(), ReinfSectDef.Def_FirstBarPosition(), this.DefaultUserBarDistance, TypeUnit.Length);

			def.AddObject(ID_BarMaterial, ReinfSectDef.Def_LongReinfDefModel_BarMaterial(), ReinfSectDef.Def_BarMaterial(), new MaterialMprlData() { MaterialType = MaterialType.Rebar }, true);
			def.AddNumber(ID_PaintCoverInfo, "Info_9b25590664424c0da8ccf8e367b80aed", string.Empty, 0.0, TypeUnit.Length);
			def.AddNumber(ID_GlobalReinfDistanceInfo, "Info_8ebffa567eb949caae5b929029b69940", string.Empty, 0.0, TypeUnit.Length);
		}

		#endregion

		#region Set Def

		/// <summary>
		/// Copies the creator's state into data: NumberReinfBarDownB goes to ID_BarCountUpOrDownB
		/// and GlobalReinfDistance goes to ID_Distance. SetLongReinfColumnParameters reads back the
		/// same pairs. Nothing is written when the creator or data is null.
		/// </summary>
		protected override void InitLongReinfColumnParameters(LibItemData data)
		{
			if (this.reinfCreator == null)
				return;
			if (data == null)
				return;

			var reinfCreatorColumn = this.reinfCreator as ReinfCreatorSectRectColumn2CutNearBegEnd;
			if (reinfCreatorColumn != null)
			{
				data.WriteValue(ID_BarCountUpHT, reinfCreatorColumn.NumberReinfBarUpHT);
				data.WriteValue(ID_BarCountUpOrDownB, reinfCreatorColumn.NumberReinfBarDownB);
				data.WriteEnum(ID_BarDistanceType, reinfCreatorColumn.BarDistanceType);
				data.WriteValue(ID_Distance, reinfCreatorColumn.GlobalReinfDistance);
			}

			InitRectangularColumnParameters(data);
		}

		/// <summary>
		/// If any read or check throws, its message is added once to ret and false is returned, so
		/// the Enabled flags after the failing line are left unset.
		/// </summary>
		protected override bool LongReinfDataColumnValidate(LibItemData data, ValidateResult ret)
		{
			try
			{
				ValidateExceptions(data.ReadValue<int>(ID_BarCountDownHT), ReinfSectDef.Def_BarCountDownHT());
                ValidateExceptions(data.ReadValue<int>(ID_BarCountUpHT), ReinfSectDef.Def_BarCountUpHT());
                ValidateExceptions(data.ReadValue<int>(ID_BarCountUpOrDownB), ReinfSectDef.Def_BarCountUpOrDownB());

				ValidateExceptions(data.ReadValue<double>(ID_PaintCover), 0.001);
				ValidateExceptions(data.ReadValue<double>(ID_GlobalReinfDistance), 0.001);
				ValidateExceptions(data.ReadValue<double>(ID_Distance), ReinfSectDef.Def_FirstBarPosition());

				BarDistanceType barDistanceType = data.ReadEnum<BarDistanceType>(ID_BarDistanceType);
				// ID_Distance is editable only for ExactDistance; with RelativeDistance it is
				// disabled.
				ret.Enabled[ID_Distance] = barDistanceType == BarDistanceType.ExactDistance;

				ret.Enabled[ID_BarCountDownHT] = null;
				ret.Enabled[ID_PaintCoverInfo] = true;
				ret.Enabled[ID_GlobalReinfDistanceInfo] = true;
			}
			catch (Exception ex)
			{
				ret.AddOnceError(ex.Message);
				return false;
			}

			return true;
		}

		protected override bool SetLongReinfColumnParameters(LibItemData data, IDictionary<int, IMaterial> mapMaterials = null)
		{
			// Because of the type test, a creator of any other type returns false without touching
			// the rectangular parameters.
			if (this.reinfCreator == null || data == null || !(this.reinfCreator is ReinfCreatorSectRectColumn2CutNearBegEnd))
				return false;

			var reinfCreatorColumn = this.reinfCreator as ReinfCreatorSectRectColumn2CutNearBegEnd;
			if (reinfCreatorColumn != null)
			{
				reinfCreatorColumn.NumberReinfBarUpHT = data.ReadValue<int>(ID_BarCountUpHT);
				reinfCreatorColumn.NumberReinfBarDownB = data.ReadValue<int>(ID_BarCountUpOrDownB);
				reinfCreatorColumn.BarDistanceType = data.ReadEnum<BarDistanceType>(ID_BarDistanceType);
				reinfCreatorColumn.GlobalReinfDistance = data.ReadValue<double>(ID_Distance);
			}

			return SetRectangularColumnParameters(data, mapMaterials);
		}

		protected override void CorrectLongReinfDistance(LibItemData data, 
			ReinfSectCodeOperations codeOperation, IMatConcrete cssMaterial)
		{
			// Only the two Info fields are written, and the entered paint cover and distance stay
			// unchanged. A fix is written only when CorrectDistance returns a value.
			if (codeOperation == null)
				return;
			if (cssMaterial == null)
				return;

			double currentDistance = data.ReadValue<double>(ID_PaintCover);
			int currentHandle = 1;
			double? fixDistance = CorrectDistance(codeOperation, cssMaterial, currentDistance, currentHandle);
			if (fixDistance.HasValue)
				data.WriteValue(ID_PaintCoverInfo, fixDistance.Value);

			int numLongReinfR = data.ReadValue<int>(ID_BarCountUpHT);
			int numLongReinfL = data.ReadValue<int>(ID_BarCountUpOrDownB);
			
			// The global distance is corrected only when bars exist. With both counts at 0, the
			// previous GlobalReinfDistanceInfo value stays.
			if (numLongReinfR > 0 || numLongReinfL > 0)
			{
				currentDistance = data.ReadValue<double>(ID_GlobalReinfDistance);
				fixDistance = CorrectDistance(codeOperation, cssMaterial, currentDistance, currentHandle);
				if (fixDistance.HasValue)
					data.WriteValue(ID_GlobalReinfDistanceInfo, fixDistance.Value);
			}
		}

		/// <summary>
		/// Returns the paint cover, or the smaller of paint cover and global distance when either
		/// count is above 0. For example, cover 0.03 and distance 0.05 with 4 up bars gives 0.03,
		/// and with no bars the result is 0.03 whatever the distance.
		/// </summary>
		protected override double GetMinLongReinfDiameter(LibItemData data)
		{
			double minBarDiameter = data.ReadValue<double>(ID_PaintCover);
			int numReinfBarCountCFUp = data.ReadValue<int>(ID_BarCountUpHT);
			int numReinfBarCountCFDown = data.ReadValue<int>(ID_BarCountUpOrDownB);
			if (numReinfBarCountCFUp > 0 || numReinfBarCountCFDown > 0)
			{
				minBarDiameter = Math.Min(minBarDiameter, data.ReadValue<double>(ID_GlobalReinfDistance));
			}
			return minBarDiameter;
		}

		#endregion
	}
}
