/*
 * Builds the display items for the SIA variant of the concrete code setup values and, on request,
 * drops items whose value still equals the default setup. The constructor runs Initvalues, which
 * allocates the item array and then fills it in a fixed order: the chapter 2, 4 and 5 helpers
 * first, then the general solver, interaction-diagram and imperfection items. Every item wraps the
 * ValuesArray entry of the current Setup and is stored at that same index, so the slot in the item
 * array and the setup value index stay equal. GetSetupItem later uses that index to compare each
 * item with the matching value of DefaultSetup.
 */
using CI.Common.UnitConverters;
using GALVENO.ConcServicePresentation.Presenters;
using CI.HelperUI.ValueConverters;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Setup.Concrete.SIA;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using GALVENO.UI.Concrete.ServicePointProject;
using PrideZa.ServicePointProject;
using PrideZa.Translation;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace GALVENO.UI.Services.CodeValuesPresenter
{	
	/// <summary>
	/// SIA specialisation of the HTML code-values view model: it only adds the SIA item definitions
	/// and the comparison against an SIA default setup, while the setup, the filters and the item
	/// array come from the base class.
	/// </summary>
	public class HtmlCodeValuesSIAViewModel : HtmlCodeValuesViewModel
	{	
		/// <summary>
		/// The setup, the default setup and both filters go to the base constructor first, so Setup
		/// and DefaultSetup are already set when Initvalues runs here.
		/// </summary>
		public HtmlCodeValuesSIAViewModel(IConcSetup setup, IConcSetup defaultSetup, MemberType memberTypeFilter, CheckTypes checkTypeFilter)
			: base(setup, defaultSetup, memberTypeFilter, checkTypeFilter)
		{	
			Initvalues();
		}

		/// <summary>
		/// Reports the SIA values size to the base class, so any sizing the base class does follows
		/// ConcSetupSIA rather than another code's layout.
		/// </summary>
		protected override int SetupValueSize()
		{
			return ConcSetupSIA.ValuesSize;
		}

		/// <summary>
		/// Fills itemsConcreteSetupVM with one view model per shown SIA setup value; slots that no
		/// statement below assigns stay null.
		/// </summary>
		protected override void Initvalues()
		{	
			// When Setup is not a ConcSetupSIA, nothing is built and the item array is not
			// reallocated, so it keeps whatever the base class left in it.
			ConcSetupSIA concSetupSIA = Setup as ConcSetupSIA;
			if (concSetupSIA == null) 
				return;

			//Load styles from resource file
			ResourceDictionary res = new ResourceDictionary();
			// The pack URI loads the CodeValuesDictionary XAML from the CI.ConcServicePresentation
			// assembly into a merged dictionary, which is then handed to each chapter helper.
			res.MergedDictionaries.Add(new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/CodeValuesPresenter/CodeValuesDictionary.xaml") });

			// The array must exist before any chapter helper runs, since every helper writes into
			// it by index; an index at or above Count makes SetValue throw.
			itemsConcreteSetupVM = new ItemConcreteSetupVM[Count];

			// The helpers run in this order and the general items follow; if two statements ever
			// target the same index, the later SetValue overwrites the earlier item.
			InitValuesChapter2(res);
			InitValuesChapter4(res);

			InitValuesChapter5(res);

			// Each item below takes the value at index i from concSetupSIA.ValuesArray and is
			// stored back at the same i, which keeps the array slot and the setup value index in
			// step.
			int i = 0;
			// The first two items use one CheckValueConverter each and are tied to the section
			// safety and limit stress checks for all member types.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){ Present = true, ValueConverter = new object[] { new CheckValueConverter() }, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType =  MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_LimitCheckValueName, SourceDescription = new string[] {Resources.CodeValuesDictionary_LimitCheckValueDesc } }, i);
			i = 1;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){ Present = true, ValueConverter = new object[] { new CheckValueConverter() }, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType =  MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_MaxDisplayCheckValueName, SourceDescription = new string[] {Resources.CodeValuesDictionary_MaxDisplayCheckValueDesc } }, i);
			i = 2;
			// Two converters paired with two prefixes: the value is shown once as a relative
			// coefficient and once as an absolute force, entry by entry in the same order.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){ Present = true, ValueConverter = new object[] { new CoeffConverter(), new ForceConverter() }, Prefixes = new string[] {Resources.CodeValuesDictionary_Relative, Resources.CodeValuesDictionary_Absolute}, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType =  MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_IterationPrecissionName, SourceDescription = new string[] {Resources.CodeValuesDictionary_IterationPrecissionDesc } }, i);
			i = 3;
			// An empty converter array is given instead of leaving ValueConverter unset, so the
			// item carries a converter list with no entries.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){ Present = true, ValueConverter = new object[0], CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType =  MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_IterationStepsName, SourceDescription = new string[] {Resources.CodeValuesDictionary_IterationStepsDesc } }, i);
			// The enum template maps each interaction-diagram check method to a fixed literal
			// label; the item at index 4 shows this template in place of converters.
			ItemConcreteSetupTemplateEnum itemConcreteSetupTemplateEnum = new ItemConcreteSetupTemplateEnum();
			itemConcreteSetupTemplateEnum.AddItem(IntDiagCheckMethod.IDCheck_NxMyMz, "NuMuMu");
			itemConcreteSetupTemplateEnum.AddItem(IntDiagCheckMethod.IDCheck_NxMM, "NuMM");
			itemConcreteSetupTemplateEnum.AddItem(IntDiagCheckMethod.IDCheck_NxMxMy, "NMuMu");
			i = 4;
			// This item is shown only under the interaction diagram check and has a Name but no
			// SourceDescription.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, Template = itemConcreteSetupTemplateEnum, CheckType = CheckTypesUtils.InteractionDiagram , MemberType =  MemberTypeUtils.AllMask,
			Name = Resources.CodeValuesDictionary_InteractionDiagramCheckTypeName}, i);
			i = 6;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){ Present = true, ValueConverter = new object[0], CheckType = CheckTypesUtils.InteractionDiagram, MemberType =  MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_PlaneDiagramCountName, SourceDescription = new string[] {Resources.CodeValuesDictionary_PlaneDiagramCountDesc } }, i);
			i = 7;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){ Present = true, ValueConverter = new object[0], CheckType = CheckTypesUtils.InteractionDiagram, MemberType =  MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_DivisionStrainName, SourceDescription = new string[] {Resources.CodeValuesDictionary_DivisionStrainDesc } }, i);
			// A second enum template offers the two imperfection directions, moment resultant or
			// bigger slenderness, with translated labels.
			ItemConcreteSetupTemplateEnum itemConcreteSetupTemplateEnumImp = new ItemConcreteSetupTemplateEnum();
			itemConcreteSetupTemplateEnumImp.AddItem(ImperfectionDirection.MomResultant, Resources.CodeValuesDictionary_MomentResultant);
			itemConcreteSetupTemplateEnumImp.AddItem(ImperfectionDirection.BiggerSlenderness, Resources.CodeValuesDictionary_BiggerSlenderner);
			// From here on the indices come from named ConcSetupSIA constants, so these items
			// follow any change of those constants instead of a fixed number.
			i = ConcSetupSIA.SIAImperfectionDirection;
			// Unlike the other general items, the imperfection direction is restricted to the
			// column member mask.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){ Present = true, Template = itemConcreteSetupTemplateEnumImp, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType = MemberTypeUtils.ColumnMask,
				Name = Resources.CodeValuesDictionary_ImperfectionDirectionName, SourceDescription = new string[] {Resources.CodeValuesDictionary_ImperfectionDirectionDescr } }, i);

			i = ConcSetupSIA.SIAColSecMomRedIndex;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){ Present = true, ValueConverter = new object[] { new CheckValueConverter() }, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType =  MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_NameNeglectRedistributionOfMomentsShort, SourceDescription = new string[] {Resources.CodeValuesDictionary_NameNeglectRedistributionOfMoments } }, i);

			i = ConcSetupSIA.SIAVestigialResistanceIndex;
			// A single null converter slot, with CodeType set to SIA; the description joins the
			// title and the OFF and ON tooltip texts with spaces into one string.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){ Present = true, ValueConverter = new object[] { null }, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType =  MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_VestigalResistanceText,
				CodeType = CodeTypes.SIA, 
				SourceDescription = new string[] 
					{ 
						string.Format("{0} {1} {2}", Resources.CodeValuesDictionary_VestigalResistanceDescrTitle, Resources.CodeValuesDictionary_VestigalResistanceDescrTooltipOFF, Resources.CodeValuesDictionary_VestigalResistanceDescrTooltipON)
					}
			}, i);

			i = ConcSetupSIA.SIASimplifiedCssModelIndex;
			// The member type is given as the literal 15 rather than a MemberTypeUtils mask, and
			// it is kept as it stands.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){ Present = true,
				ValueConverter = new object[] { null }, 
				CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, 
				MemberType =  15,
				Name = Resources.CodeValuesDictionary_SimplifiedCssModelText,
				CodeType = CodeTypes.SIA,
				SourceDescription = new string[]
				{
					Resources.CodeValuesDictionary_SimplifiedCssModelTooltip
				}
			}, i);
		}

		/// <summary>
		/// Gets an item based on its id from the setup values.
		/// </summary>
		/// <param name="id">The id of the item in the setup values array.</param>
		/// <param name="checkFilters">if set to <c>true</c> [check filters].</param>
		/// <returns>
		///   The item, or null when its value equals the value in the default setup.
		/// </returns>
		internal override ItemConcreteSetupVM GetSetupItem(int id, bool checkFilters)
		{
			// The base class first resolves the item, applying the filters when checkFilters is
			// true; a null result from it is returned unchanged.
			ItemConcreteSetupVM setupItem = base.GetSetupItem(id, checkFilters);
			// Without a default setup there is nothing to compare against, so the item is returned
			// as is.
			if (DefaultSetup != null && setupItem != null)
			{
				// A default setup of another code type is not compared either; the item falls
				// through to the final return.
				ConcSetupSIA concSetupSIA = DefaultSetup as ConcSetupSIA;
				if (concSetupSIA != null)
				{
					SetupValueBase setupValueBase = setupItem.SetupValueBase;
					// The default value is read at the item's own setup index, which relies on the
					// default setup using the same ValuesArray layout as Setup.
					SetupValueBase setupValueBase2 = concSetupSIA.ValuesArray[setupItem.GetSetupIndex()];
					// Example: if the user left γc at its default, IsEqual is true and null is
					// returned, so the caller gets no item for that value; a changed γc returns
					// the item.
					if (setupValueBase.IsEqual(setupValueBase2))
					{
						return null;
					}
					return setupItem;
				}
			}
			return setupItem;
		}

		/// <summary>
		/// Initialize values in chapter 2.
		/// </summary>
		/// <param name="resources">The resources.</param>
		private void InitValuesChapter2(ResourceDictionary resources)
		{
			// Same guard as Initvalues; without an SIA setup no chapter 2 items are written.
			ConcSetupSIA concSetupSIA = Setup as ConcSetupSIA;
			if (concSetupSIA == null)
				return;

			// The γ indices come from ConcSetupActioninCombinationVar, not from ConcSetupSIA, but
			// they still address concSetupSIA.ValuesArray.
			int i = ConcSetupActioninCombinationVar.CoeffGammaCIndex;
			// WriteSubscriptValue turns the symbol and subscript into formatted text, here γ with
			// subscript c, which ToString makes the item Name; DescriptionEquations lists the
			// equation numbers as one plain string.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new CoeffConverter() }, CheckType = CheckTypesUtils.SafetyLimitStresses, MemberType =  MemberTypeUtils.AllMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("γ", "c").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_GammaCName},
				DescriptionEquations = "(2),(3)"}, i);
			i = ConcSetupActioninCombinationVar.CoeffGammaSIndex;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new CoeffConverter() }, CheckType = CheckTypesUtils.SafetyLimitStresses, MemberType =  MemberTypeUtils.AllMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("γ", "s").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_GammaSName},
				DescriptionEquations = "(4),(5)"}, i);
		}

		/// <summary>
		/// Initialize values in chapter 5.
		/// </summary>
		/// <param name="resources">The resources.</param>
		private void InitValuesChapter5(ResourceDictionary resources)
		{
			// Chapter 5 items are only built for an SIA setup; each is tied to check type 512 and
			// to the member mask named in its statement.
			ConcSetupSIA concSetupSIA = Setup as ConcSetupSIA;
			if (concSetupSIA == null)
				return;
			
			// The items in this helper start with a null converter and an empty prefix in slot 0,
			// followed by the converters that actually format values.
			int i = ConcSetupSIA.SIAMinShearReinfPerc;
			// Two converters pair with two prefixes, so the ratio prefix labels the
			// ReinfRatioConverter entry and slot 0 stays blank.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new ReinfRatioConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_RatioName },
				CheckType =  512, MemberType =  MemberTypeUtils.BeamMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "w,min").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MinShearReinfPercBeamDesc}}, i);
			i = ConcSetupSIA.SIAMaxShearReinfDist;
			// Postfixes follow the same positions as converters and prefixes: the coefficient in
			// slot 1 is shown as a multiple followed by Φ.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new CoeffConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_MultipleOfDiameterName },
				Postfixes = new string[] { string.Empty, "Φ" },
				CheckType =  512, MemberType =  MemberTypeUtils.BeamMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("s", "w,max").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MaxShearReinfDistBeamDesc}}, i);
			i = ConcSetupSIA.SIAMinWebWidthTransDist;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new PLConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_DistanceName },
				CheckType =  512, MemberType =  MemberTypeUtils.BeamMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("bw", "s,max").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MinWebWidthTransDistDesc}}, i);
			i = ConcSetupSIA.SIAMinLongReinfDist;
			// Four parallel entries: after the blank slot, two coefficients (grain size and
			// diameter multiples) and one distance through PLConverter.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new CoeffConverter(), new CoeffConverter(), new PLConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_MaxGrainSizeName, Resources.CodeValuesDictionary_MultipleOfDiameterName, Resources.CodeValuesDictionary_DistanceName },
				CheckType =  512, MemberType =  MemberTypeUtils.AllMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("s", "l,min").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MinLongReinfDistDesc}}, i);
			i = ConcSetupSIA.SIAMinLongReinfPerc;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new ReinfRatioConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_RatioName },
				CheckType =  512, MemberType =  MemberTypeUtils.ColumnMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "l,min").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MinLongReinfPercColumnDesc}}, i);
			i = ConcSetupSIA.SIAMaxLongReinfPerc;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new ReinfRatioConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_RatioName },
				CheckType =  512, MemberType =  MemberTypeUtils.ColumnMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "l,max").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MaxLongReinfPercColumnDesc}}, i);
			i = ConcSetupSIA.SIAMinLongReinfDiam;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new PLConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_RatioName },
				CheckType =  512, MemberType =  MemberTypeUtils.ColumnMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("Φ", "min").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MinLongReinfDiamColumnName}}, i);
			i = ConcSetupSIA.SIAMaxShearReinfDistColumn;
			// The column stirrup spacing uses the same four-slot layout with the multiple of
			// diameter, the Amin label and a distance.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new CoeffConverter(), new CoeffConverter(), new PLConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_MultipleOfDiameterName, Resources.CodeValuesDictionary_AminName, Resources.CodeValuesDictionary_DistanceName },
				CheckType =  512, MemberType =  MemberTypeUtils.ColumnMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("s", "ct,max").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MaxShearReinfDistColumnDesc}}, i);
			i = ConcSetupSIA.SIAMinNoOfBarColumn;
			// Two converter slots but no Prefixes array, so only the converter list describes this
			// item's parts.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new CoeffConverter() },
				CheckType =  512, MemberType =  MemberTypeUtils.ColumnMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("n", "b").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MinNoBarColumnName}}, i);
			i = ConcSetupSIA.SIAMinVertReinfPercWall;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new ReinfRatioConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_RatioName },
				CheckType =  512, MemberType =  MemberTypeUtils.WallMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "lv,min").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MinVertReinfPercWallDesc}}, i);
			i = ConcSetupSIA.SIAMaxVertReinfDistWall;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new CoeffConverter(), new PLConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_MultipleWallThickness, Resources.CodeValuesDictionary_DistanceName },
				CheckType =  512, MemberType =  MemberTypeUtils.WallMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("s", "lv,max").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MaxVertReinfDistWallDesc}}, i);
			i = ConcSetupSIA.SIAMinHorReinfPercWall;
			// The mask is combined with bitwise OR, so the item applies to both slabs and walls.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new ReinfRatioConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_RatioName },
				CheckType =  512, MemberType =  MemberTypeUtils.SlabMask | MemberTypeUtils.WallMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "lh,min").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MinHorReinfPercWallDesc}}, i);
			i = ConcSetupSIA.SIAMaxMainReinfDistSlab;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new CoeffConverter(), new PLConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_MultipleSlabThickness, Resources.CodeValuesDictionary_DistanceName },
				CheckType =  512, MemberType =  MemberTypeUtils.SlabMask | MemberTypeUtils.WallMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("s", "lm,max").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MaxMainReinfDistSlabDesc}}, i);
			i = ConcSetupSIA.SIAMinTransReinfPercSlab;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new ReinfRatioConverter() }, Prefixes = new string[] { string.Empty, Resources.CodeValuesDictionary_RatioName },
				CheckType =  512, MemberType =  MemberTypeUtils.SlabMask | MemberTypeUtils.WallMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "lt,min").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MinTransReinfPercSlabDesc}}, i);
			i = ConcSetupSIA.SIAMinDiameterOfMandrelStirrup;
			// The prefixes are HTML-escaped with &lt; and &gt;, which HTML output shows as < and
			// >, giving one coefficient for Φ up to 16 mm and one above, each followed by Φ.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null, new CoeffConverter(), new CoeffConverter() },
				Prefixes = new[] { string.Empty, string.Format("{0} {1}", "Φ", "&lt;= 16mm"), string.Format("{0} {1}", "Φ", "&gt; 16mm") },
				Postfixes = new string[] { string.Empty, "Φ", "Φ" },
				CheckType =  512, MemberType =  15,
				Name = ProtocolHelpersCs.WriteSubscriptValue("d", "3").ToString(),
				SourceDescription = new string[] {Resources.CodeValuesDictionary_MinDiameterOfMandrelStirrup} }, i);
			// This slot is addressed by the literal 82, so it has to stay within Count and match
			// ValuesArray without the help of a named constant.
			i = 82;
			// One null converter slot, shown for the section safety and limit stress checks on all
			// member types.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { null },
				CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType = MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_NoTendonExclusionText,
				SourceDescription = new string[] {Resources.CodeValuesDictionary_NoTendonExclusionDescr} }, i);
		}

		/// <summary>
		/// Initialize values in chapter 4.
		/// </summary>
		/// <param name="resources">The resources.</param>
		private void InitValuesChapter4(ResourceDictionary resources)
		{
			// Chapter 4 items are only built for an SIA setup; they cover prestress coefficients,
			// shear and joint values.
			ConcSetupSIA concSetupSIA = Setup as ConcSetupSIA;
			if (concSetupSIA == null)
				return;

			// The three σp coefficients share the same pattern: one CoeffConverter, member type
			// 15, and a Name made of the translated coefficient word plus the subscripted symbol.
			int i = ConcSetupSIA.SIAEtaSigmaMaxIndex;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new CoeffConverter() }, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType = 15,
				Name = string.Format("{0} {1}", Resources.CodeValuesDictionary_CoefficientName, ProtocolHelpersCs.WriteSubscriptValue("σ", "p,max").ToString()),
				SourceDescription = new[] { Resources.CodeValuesDictionary_CoeffSigmaPMaxDescr } }, i);
			i = ConcSetupSIA.SIAEtaSigmaPIndex;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new CoeffConverter() }, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType = 15,
				Name = string.Format("{0} {1}", Resources.CodeValuesDictionary_CoefficientName, ProtocolHelpersCs.WriteSubscriptValue("σ", "p").ToString()),
				SourceDescription = new[] { Resources.CodeValuesDictionary_CoeffSigmaPDescr } }, i);
			i = ConcSetupSIA.SIAEtaSigmaMinIndex;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new CoeffConverter() }, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType = 15,
				Name = string.Format("{0} {1}", Resources.CodeValuesDictionary_CoefficientName, ProtocolHelpersCs.WriteSubscriptValue("σ", "p,min").ToString()),
				SourceDescription = new[] { Resources.CodeValuesDictionary_CoeffSigmaPMinDescr } }, i);

			// Two coefficients with the prefixes "d = h *" and "z = d *", so the user value is
			// shown as one factor for d and one for z.
			i = ConcSetupSIA.SIAUserDefineForShear_dz;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new CoeffConverter(), new CoeffConverter() }, Prefixes = new string[] { "d = h *", "z = d *" },
				CheckType =  8, MemberType =  MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_UserValuesForShearName,
				SourceDescription = new string[] {Resources.CodeValuesDictionary_UserValuesForShearDesc} }, i);
			i = ConcSetupSIA.SIAThetaIndex;
			// The angle items use AngleConverter and check type 8; DescriptionEquations is stored
			// as written, as one comma-separated string.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new AngleConverter() }, CheckType = 8, MemberType = MemberTypeUtils.AllMask,
				Name = "α",
				SourceDescription = new string[] { Resources.CodeValuesDictionary_ThetaName },
				DescriptionEquations = "(34), (37), (38), (39), (40), (42)"
			}, i);
			i = ConcSetupSIA.SIAMinThetaIndex;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new AngleConverter() }, CheckType = 8, MemberType = MemberTypeUtils.AllMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("α", "min").ToString(),
				SourceDescription = new[] { Resources.CodeValuesDictionary_ThetaMinName },
				DescriptionEquations = "(34)" }, i);
			i = ConcSetupSIA.SIAMaxThetaIndex;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new AngleConverter() }, CheckType = 8, MemberType = MemberTypeUtils.AllMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("α", "max").ToString(),
				SourceDescription = new string[] { Resources.CodeValuesDictionary_ThetaMaxName },
				DescriptionEquations = "(34)" }, i);
			i = ConcSetupSIA.SIAFactorKvIndex;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new CoeffConverter() }, CheckType = 8, MemberType = MemberTypeUtils.AllMask,
				Name = ProtocolHelpersCs.WriteSubscriptValue("ε", "v").ToString(),
				SourceDescription = new[] { Resources.CodeValuesDictionary_FactorKvDesc },
				DescriptionEquations = "(39)" }, i);

			i = ConcSetupSIA.SIAJointsOfRectangularBeams;
			// No ValueConverter and no Template are set here, so both keep whatever default
			// ItemConcreteSetupSIAVM gives them.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, CheckType = 8, MemberType = MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_tableJoints,
				SourceDescription = new[] { Resources.CodeValuesDictionary_tableJointsTT } }, i);
			i = ConcSetupSIA.SIAJointShearStressType;
			// The joint shear stress type is chosen from two enum entries: the code-based stress
			// or the stress from delta forces.
			ItemConcreteSetupTemplateEnum itemConcreteSetupTemplateEnumShearStress = new ItemConcreteSetupTemplateEnum();
			itemConcreteSetupTemplateEnumShearStress.AddItem(JointShearStressType.JointShearStressCode, Resources.CodeValuesDictionary_JointShearStressCode);
			itemConcreteSetupTemplateEnumShearStress.AddItem(JointShearStressType.JointShearStressDeltaForces, Resources.CodeValuesDictionary_JointShearStressDeltaForces);
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, Template = itemConcreteSetupTemplateEnumShearStress, CheckType = 8, MemberType = MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_JointShearStressTypeName,
				SourceDescription = new[] { Resources.CodeValuesDictionary_JointShearStressTypeDescr} }, i);
			i = ConcSetupSIA.SIAEtaCFundamentalIndex;
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new CoeffConverter() }, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType = 15,
				Name = string.Format("{0} {1}", Resources.CodeValuesDictionary_CoefficientName, ProtocolHelpersCs.WriteSubscriptValue("η", "t").ToString()),
				SourceDescription = new[] { Resources.CodeValuesDictionary_CoeffCFundamentalDesc }}, i);
			i = ConcSetupSIA.SIAEtaCAccidentalIndex;
			// The accidental variant reuses the η subscript t name and appends the translated
			// accidental text as a third part.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]){Present = true, ValueConverter = new object[] { new CoeffConverter() }, CheckType = CheckTypesUtils.SectionSafetyAndLimitStresesMask, MemberType = 15,
				Name = string.Format("{0} {1} {2}", Resources.CodeValuesDictionary_CoefficientName, ProtocolHelpersCs.WriteSubscriptValue("η", "t").ToString(), Resources.CodeValuesDictionary_Accidental2),
				SourceDescription = new[] { Resources.CodeValuesDictionary_CoeffCAccidentalDesc } }, i);
			i = ConcSetupSIA.SIAStrutAngleOptimalization;
			// Slot 0 has no converter and slot 1 formats the strut angle method through
			// StrutAngleMethodConverter.
			itemsConcreteSetupVM.SetValue(new ItemConcreteSetupSIAVM(concSetupSIA.ValuesArray[i]) { Present = true, CheckType = 8, MemberType = MemberTypeUtils.AllMask,
				Name = Resources.CodeValuesDictionary_StrutAngleOptimalizationName,
				ValueConverter = new object[] {null, new StrutAngleMethodConverter() },
				SourceDescription = new string[] {Resources.CodeValuesDictionary_StrutAngleOptimalizationDescr} }, i);
		}
	}
}
