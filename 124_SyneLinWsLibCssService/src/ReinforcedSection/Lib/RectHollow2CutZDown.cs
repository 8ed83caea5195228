/*
 * Defines the same rectangular hollow beam item as RectHollow2Cut, except that its
 * ReinfCreatorSectRectHollow2Cut is turned by Math.PI at construction. Definitions and validation
 * come from the shared rectangular hollow beam helpers.
 */
using System;
using GALVENO.Services.ReinforcedSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.WsLib;
using File = System.IO.File;
using CrossItemData = SyneLin.WsLib.LibItemData;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace SyneLin.WsLibCssService.ReinforcedSection.Lib
{
	/// <summary>
	/// ZDOWN - fit
	/// </summary>
	internal class RectHollow2CutZDown : ReinfSectBeamItemBase
	{
		public RectHollow2CutZDown()
		{
			// The creator is turned half a turn and lcsRotation gets the same Math.PI, so both
			// hold the same angle.
			this.reinfCreator = new ReinfCreatorSectRectHollow2Cut();
			((ReinfCreatorSectRectHollow2Cut)this.reinfCreator).Rotate(Math.PI);
			this.lcsRotation = Math.PI;
		}

		public static Guid ID = ReinfSectItem_GUID.RectHollow2CutZDown;

		protected override void CreateMyDefine(LibItemDefine def)
		{
			CreateRectangularHollowBeamDefine(def);

			def.Add(FIT_ITEM_WEIGHT_TO_RC, ReinfSectDef.Def_FIT_ITEM_WEIGHT_TO_RC());
		}

		protected override bool MyValidate(LibItemData data, ValidateResult ret)
		{
			return RectHollowBeamDataValidate(data, ret);
		}

		public override System.Windows.Media.Imaging.BitmapImage HelpPicture()
		{
			return new System.Windows.Media.Imaging.BitmapImage(new Uri(this.GetHelpPictureFiileName(), UriKind.Absolute));
		}
	}
}
