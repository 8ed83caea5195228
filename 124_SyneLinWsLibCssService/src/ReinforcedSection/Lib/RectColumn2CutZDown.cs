/*
 * Defines a rectangular column reinforcement library item built on ReinfCreatorSectRectColumn2Cut,
 * turned by Math.PI with the same angle stored in lcsRotation. Only the two bar counts,
 * ID_BarCountUpHT and ID_BarCountUpOrDownB, are exchanged with the creator:
 * InitLongReinfColumnParameters writes them into data and SetLongReinfColumnParameters reads them
 * back. All other parameters go through the shared rectangular column helpers.
 */
using System;
using System.Collections.Generic;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.ReinforcedSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.WsLib;
using File = System.IO.File;

namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
	internal class RectColumn2CutZDown : ReinfSectColumnItemBase
	{
		public RectColumn2CutZDown()
		{
			this.reinfCreator = new ReinfCreatorSectRectColumn2Cut();
			((ReinfCreatorSectRectColumn2Cut)this.reinfCreator).Rotate(Math.PI);
			this.lcsRotation = Math.PI;
		}
		
		public static Guid ID = ReinfSectItem_GUID.RectColumn2CutZDown;

		#region Def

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

		#endregion

		#region Section

		/// <summary>
		/// Unlike RectColumn2CutNearCornerZDown, a creator of another type skips the counts but
		/// still runs SetRectangularColumnParameters. Only a null creator or null data returns
		/// false.
		/// </summary>
		protected override bool SetLongReinfColumnParameters(LibItemData data, IDictionary<int, IMaterial> mapMaterials = null)
		{
			if (this.reinfCreator == null || data == null)
				return false;

			var reinfCreatorColumn = this.reinfCreator as ReinfCreatorSectRectColumn2Cut;
			if (reinfCreatorColumn != null)
			{
				reinfCreatorColumn.NumberReinfBarUpHT = data.ReadValue<int>(ID_BarCountUpHT);
				reinfCreatorColumn.NumberReinfBarDownB = data.ReadValue<int>(ID_BarCountUpOrDownB);
			}

			return SetRectangularColumnParameters(data, mapMaterials);
		}

		/// <summary>
		/// Writes corrected values only to ID_PaintCoverInfo and, when at least one bar count is
		/// above 0, to ID_GlobalReinfDistanceInfo. Nothing happens if codeOperation or cssMaterial
		/// is null.
		/// </summary>
		protected override void CorrectLongReinfDistance(LibItemData data,
			ReinfSectCodeOperations codeOperation, IMatConcrete cssMaterial)
		{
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

			if (numLongReinfR > 0 || numLongReinfL > 0)
			{
				currentDistance = data.ReadValue<double>(ID_GlobalReinfDistance);
				fixDistance = CorrectDistance(codeOperation, cssMaterial, currentDistance, currentHandle);
				if (fixDistance.HasValue)
					data.WriteValue(ID_GlobalReinfDistanceInfo, fixDistance.Value);
			}
		}

		/// <summary>
		/// InitRectangularColumnParameters runs whenever the creator and data are non-null, even if
		/// the creator is not a ReinfCreatorSectRectColumn2Cut and the counts were skipped.
		/// </summary>
		protected override void InitLongReinfColumnParameters(LibItemData data)
		{
			if (this.reinfCreator != null)
			{
				if (data != null)
				{
					var ccc = this.reinfCreator as ReinfCreatorSectRectColumn2Cut;
					if (ccc != null)
					{
						data.WriteValue(ID_BarCountUpHT, ccc.NumberReinfBarUpHT);
						data.WriteValue(ID_BarCountUpOrDownB, ccc.NumberReinfBarDownB);
					}
					InitRectangularColumnParameters(data);
				}
			}
		}

		/// <summary>
		/// Compares two distances. With counts 2 and 0, cover 0.04 and global distance 0.035, it
		/// returns 0.035. With both counts at 0, it returns the cover.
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
