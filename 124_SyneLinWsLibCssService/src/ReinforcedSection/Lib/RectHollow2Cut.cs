/*
 * Defines a rectangular hollow beam reinforcement library item that uses
 * ReinfCreatorSectRectHollow2Cut without rotation. Its field definitions and validation come from
 * the shared rectangular hollow beam helpers, with FIT_ITEM_WEIGHT_TO_RC added to the definition.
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
	/// ZUP - fit
	/// </summary>
	internal class RectHollow2Cut : ReinfSectBeamItemBase
	{
		/// <summary>
		/// There is no Rotate call here and lcsRotation is not set, unlike RectHollow2CutZDown.
		/// </summary>
		public RectHollow2Cut()
		{
			this.reinfCreator = new ReinfCreatorSectRectHollow2Cut();
		}

		public static Guid ID = ReinfSectItem_GUID.RectHollow2Cut;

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
