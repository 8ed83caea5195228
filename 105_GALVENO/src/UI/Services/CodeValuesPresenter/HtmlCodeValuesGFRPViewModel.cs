/*
 * Builds the GFRP list of code-value items that the HTML code-values presenter shows, and hides
 * any item whose value still equals the default setup. The constructor lets the base store the
 * setup, the default and the filters. Initvalues then allocates a 30-slot array and fills chosen
 * slots. Each item wraps the setup value at the same index of ValuesArray and carries its label,
 * converters, prefixes, code reference and the member and check type masks used for filtering.
 * GetSetupItem runs the base lookup and filters first, then drops any item equal to its
 * counterpart in the default setup.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Setup.Concrete.GFRP;
using GALVENO.StructModel.Structure;
using System.Windows;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using SyneLin.Icons;
using PrideZa.Translation;
using IoMan;
using GALVENO.UI.Services.CodeValuesPresenter;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
	using System;

	public class HtmlCodeValuesGFRPViewModel : HtmlCodeValuesViewModel
	{
		/// <summary>
		/// Code reference used as DescriptionCode by the items at indexes 13, 11, 15, 16 and 17.
		/// </summary>
		private const string code1992_1_1 = "EN 1992-1-1";

		public HtmlCodeValuesGFRPViewModel(IConcSetup setup, IConcSetup defaultSetup, MemberType memberTypeFilter, CheckTypes checkTypeFilter)
			: base(setup, defaultSetup, memberTypeFilter, checkTypeFilter)
		{
			// Runs after the base constructor has stored Setup, which Initvalues reads; without
			// this call the item array stays null.
			this.Initvalues();
		}

		protected override int SetupValueSize()
		{
			// Becomes Count in the base, so the item array has 30 slots, indexes 0 to 29; slots
			// left unset stay null and the base lookup returns null for them.
			return 30;
		}

		protected override void Initvalues()
		{
			var setup = this.Setup as ConcSetupGFRP;
			// A setup of another type leaves itemsConcreteSetupVM unassigned, so no items exist.
			if(setup == null)
			{
				return;
			}

			ResourceDictionary resources = new ResourceDictionary();
			resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/CodeValuesPresenter/CodeValuesDictionary.xaml") });
			// Allocated before the chapter methods run, since each of them writes into this array
			// with SetValue.
			this.itemsConcreteSetupVM = new ItemConcreteSetupVM[Count];
			// Chapter methods fill slots 9, 10, 11, 13, 15, 16, 17 and 27, and the general entries
			// below fill 0 to 4, 6 and 7. The slots don't overlap, so the order of these calls
			// doesn't change the result. Slots 5, 8, 12, 14, 18 to 26, 28 and 29 stay null.
			this.InitValuesChapter2(resources);
			this.InitValuesChapter3(resources);
			this.InitValuesChapter8(resources);
			this.InitValuesChapter9(resources);

			//general calc setup (id 1-4)
			int index = 0;
			// Each item wraps the setup value at the same index it is stored at, so array position
			// and ValuesArray position match. The five-type member mask is the one the base filter
			// treats as applying to every member type, and CheckTypes.All skips the check type
			// filter, so this item passes any filter.
			this.itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[] { new CheckValueConverter() },
				CheckType = (int)CheckTypes.All,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				Name = PrideZa.Translation.Resources.CodeValuesDictionary_LimitCheckValueName,
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_LimitCheckValueDesc }
			}, index);

			index = 1;
			this.itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[] { new CheckValueConverter() },
				CheckType = (int)CheckTypes.All,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				Name = PrideZa.Translation.Resources.CodeValuesDictionary_MaxDisplayCheckValueName,
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_MaxDisplayCheckValueDesc }
			}, index);

			index = 2;
			// Two converters paired with the two prefixes, Relative and Absolute, listed in the
			// same order.
			this.itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[] { new CoeffConverter(), new ForceConverter() },
				Prefixes = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_Relative, PrideZa.Translation.Resources.CodeValuesDictionary_Absolute },
				CheckType = (int)CheckTypes.All,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				Name = PrideZa.Translation.Resources.CodeValuesDictionary_IterationPrecissionName,
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_IterationPrecissionDesc }
			}, index);

			index = 3;
			// An empty converter array, so no unit converter is supplied for this value.
			this.itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[0],
				CheckType = (int)CheckTypes.All,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				Name = PrideZa.Translation.Resources.CodeValuesDictionary_IterationStepsName,
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_IterationStepsDesc }
			}, index);

			// Maps each interaction diagram check method to the text shown for it. Item 4 uses
			// this template instead of a value converter, and an unlisted method yields an empty
			// string.
			ItemConcreteSetupTemplateEnum iconcreg = new ItemConcreteSetupTemplateEnum();
			iconcreg.AddItem(IntDiagCheckMethod.NuMuMu, "NuMuMu");
			iconcreg.AddItem(IntDiagCheckMethod.NuMM, "NuMM");
			iconcreg.AddItem(IntDiagCheckMethod.NMuMu, "NMuMu");

			index = 4;
			// CheckTypes.CrossSection is not All, so when a check type filter is set this item is
			// kept only if the filter shares a bit with CrossSection.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				Template = iconcreg,
				CheckType = (int)CheckTypes.CrossSection,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				Name = PrideZa.Translation.Resources.CodeValuesDictionary_InteractionDiagramCheckTypeName
			}, index);

			index = 6;
			this.itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[0],
				CheckType = (int)CheckTypes.CrossSection,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				Name = PrideZa.Translation.Resources.CodeValuesDictionary_PlaneDiagramCountName,
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_PlaneDiagramCountDesc }
			}, index);

			index = 7;
			this.itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[0],
				CheckType = (int)CheckTypes.CrossSection,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				Name = PrideZa.Translation.Resources.CodeValuesDictionary_DivisionStrainName,
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_DivisionStrainDesc }
			}, index);
		}

		internal override ItemConcreteSetupVM GetSetupItem(int id, bool checkFilters)
		{
			// The base lookup applies the range check and, when checkFilters is set, the member
			// and check type filters.
			var result = base.GetSetupItem(id, checkFilters);
			
			// With no default setup, every item found is returned; OnlyChangedValues in the base
			// is true exactly when a default is present.
			if (DefaultSetup != null && result != null)
			{
				// A default that is not a GFRP setup skips the comparison, and the item is
				// returned as is.
				var df = DefaultSetup as ConcSetupGFRP;
				if (df != null)
				{
					var itemValue = result.SetupValueBase;
					// Takes the default value at the item's own setup index, so both values
					// describe the same entry.
					var defItemValue = df.ValuesArray[result.GetSetupIndex()];

					// Equal to the default means unchanged, so the item is hidden. Example: if
					// item 9 holds the same value as index 9 of the default ValuesArray,
					// GetSetupItem(9, …) returns null.
					if(itemValue.IsEqual(defItemValue))
					{
						return null;
					}

				}

				return result;
			}

			return result;
		}

		private void InitValuesChapter2(ResourceDictionary resources)
		{
			var setup = this.Setup as ConcSetupGFRP;
			if (setup == null)
			{
				return;
			}

			int index = 9;
			// Uses the same five-type member mask as the general items, so only the check type
			// filter can hide this item. It stays when the filter shares any bit with the combined
			// GFRP, Anchorage, CoupledAnchorage, ReinfAnch and MinMaxShearReinf mask.
			this.itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[] { new CoeffConverter() },
				CheckType = (int)(CheckTypes.GFRP | CheckTypes.Anchorage | CheckTypes.CoupledAnchorage | CheckTypes.ReinfAnch | CheckTypes.MinMaxShearReinf),
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),				
				Name = GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("γ", "c").ToString(),
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_GammaCName },
				DescriptionEquations = "(2),(3)"
			}, index);

			index = 10;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[] { new CoeffConverter() },
				CheckType = (int)(CheckTypes.GFRP | CheckTypes.Anchorage | CheckTypes.CoupledAnchorage | CheckTypes.ReinfAnch | CheckTypes.MinMaxShearReinf),
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),				
				Name = GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("γ", "f").ToString(),
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_GammaSName }
			}, index);
		}

		private void InitValuesChapter3(ResourceDictionary resources)
		{
			var setup = this.Setup as ConcSetupGFRP;
			if (setup == null)
			{
				return;
			}

			// Index 13 is filled before 11; the slots are independent, so the order has no effect.
			int	index = 13;
			
			var txtDescription = ProtocolHelpersCs.WriteSubscriptValue("t", "s").ToString();
			var txt = PrideZa.Translation.Resources.CodeValuesDictionary_EndOfCuringName;
			// CheckTypes.All and the full member mask mean no filter hides this item; the name is
			// t with subscript s.
			this.itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[] {new TimeConverter() },
				CheckType = (int)CheckTypes.All,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				Name = txtDescription,
				DescriptionCode = code1992_1_1,
				DescriptionEquations = "(3.10)",
				SourceDescription = new string[] { txt }
			}, index);

			index = 11;
			this.itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[] { new CoeffConverter() },
				CheckType = (int)(CheckTypes.GFRP | CheckTypes.Anchorage | CheckTypes.CoupledAnchorage | CheckTypes.ReinfAnch | CheckTypes.MinMaxShearReinf),
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				Name = GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("α", "cc").ToString(),
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_NA_Alphacc_92_1_1Name },
				DescriptionCode = code1992_1_1,
				DescriptionEquations = "(3.15)"
			}, index);
		}

		private void InitValuesChapter8(ResourceDictionary resources)
		{
			var setup = this.Setup as ConcSetupGFRP;
			if (setup == null)
			{
				return;
			}

			int index = 15;
			// Prefixes and converters are four parallel entries. Slot 0 has an empty prefix and a
			// null converter. It is followed by the DistanceName prefix with PLConverter,
			// K1MultipleName with CoeffConverter and K2IncrementName with PLConverter.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				CheckType = (int)CheckTypes.Anchorage,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				CodeType = (int)DiagramPalette.Snip.PaletteIconSize.Size24,
				Name = GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("s", "l,min").ToString(),
				Prefixes = new string[]
				{
					string.Empty,
					PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName,
					PrideZa.Translation.Resources.CodeValuesDictionary_K1MultipleName,	
					PrideZa.Translation.Resources.CodeValuesDictionary_K2IncrementName 
				},
				ValueConverter = new object[]
				{
					null,
					new PLConverter(),
					new CoeffConverter(),
					new PLConverter()
				},
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_MinLongReinfDistDesc },
				DescriptionCode = code1992_1_1				
			}, index);

			index = 16;
			// The member mask lacks SteelBeamColumn, so it isn't the all-types mask. With a member
			// filter set, this item is kept only when the filter shares a bit with Column,
			// BeamColumn, Slab or PadFoundation.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				CheckType = (int)CheckTypes.Anchorage,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation),
				CodeType = (int)DiagramPalette.Snip.PaletteIconSize.Size24,
				Name = GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("Φ", "m,min").ToString(),
				Prefixes = new string[]
				{
					string.Empty,
					GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString() + "&lt;= 16mm" ,
					GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString() + "&gt; 16mm"
				},
				Postfixes = new string[]
				{
					string.Empty,
					GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString(),
					GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString()
				},
				ValueConverter = new object[]
				{
					null,
					new CoeffConverter(),
					new CoeffConverter()
				},
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_MinDiameterOfMandrelStirrup },
				DescriptionCode = code1992_1_1,
				DescriptionEquations = ""				
			}, index);
		}

		private void InitValuesChapter9(ResourceDictionary resources)
		{
			var setup = this.Setup as ConcSetupGFRP;
			if (setup == null)
			{
				return;
			}

			int index = 17;
			// Two converter slots, null then CoeffConverter, with no prefixes.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				CheckType = (int)CheckTypes.Anchorage,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation | MemberType.SteelBeamColumn),
				CodeType = (int)DiagramPalette.Snip.PaletteIconSize.Size24,
				Name = GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("s", "w,max").ToString(),
				ValueConverter = new object[]{
					null,
					new CoeffConverter(),
				},
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_MaxShearReinfDistBeamDesc },
				DescriptionCode = code1992_1_1,
				DescriptionEquations = "(9.6N)"
			}, index);

			//simplified css
			index = 27;
			// One null converter slot and no icon. The member mask lacks SteelBeamColumn, so a
			// member filter sharing no bit with the four listed types hides this item.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupGFRPVM(setup.ValuesArray[index])
			{
				Present = true,
				ValueConverter = new object[1],
				CheckType = (int)CheckTypes.All,
				MemberType = (int)(MemberType.Column | MemberType.BeamColumn | MemberType.Slab | MemberType.PadFoundation),
				CodeType = (int)PaletteIconSize.NoIcon,
				Name = PrideZa.Translation.Resources.CodeValuesDictionary_SimplifiedCssModelText,
				SourceDescription = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_SimplifiedCssModelTooltip }
			}, index);
		}
	}
}
