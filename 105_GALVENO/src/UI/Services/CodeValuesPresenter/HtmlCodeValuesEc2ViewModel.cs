/*
 * Builds the Eurocode 2 rows of an HTML code-values protocol from a ConcSetupEc2 setup: each
 * listed setup value gets a view-model item carrying its symbol, description, converters and
 * filter tags, stored under its value index. The constructor stores the cross-section code bits
 * and then runs Initvalues. Initvalues picks an annex-specific helper from the setup's annex code,
 * allocates the item array and fills it chapter by chapter. Rows are created either through
 * GetNadValue, which lets the annex helper supply the item, or directly from ValuesArray, and
 * every row is stored through SetItemValue. GetSetupItem later drops a row when it is absent or
 * not present, when its CodeType bits miss this protocol's codeType (with filters on), or when its
 * value equals the default setup's.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using GALVENO.UI.Services.Properties;
using PrideZa.Translation;
using System;
using System.Windows;
using GALVENO.Services.Concrete;
using CI.Common.ObjectModel;
using MemberType = GALVENO.StructModel.Structure.MemberType;
using Resources = PrideZa.Translation.Resources;
using ServicePointResources = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
	/// <summary>
	/// Represents the Eurocode 2 specific CodeValue View Model implementation.
	/// </summary>
	public class HtmlCodeValuesEc2ViewModel : HtmlCodeValuesViewModel
	{
		/// <summary>
		/// Cross-section code bits this protocol is built for, as given to the constructor.
		/// GetSetupItem ANDs it with each row's CodeType to hide rows tagged for other codes.
		/// SetItemValue hands it to every Eurocode 2 item through SetItemDescriptionCode.
		/// </summary>
		private int codeType;
		/// <summary>
		/// Annex-specific helper chosen in Initvalues from the setup's AnnexCode; it stays null for
		/// the COMMON annex. GetNadValue consults it only when it is non-null and the setup value
		/// carries NadValue data, so a null helper means every row created there is a plain
		/// ItemConcreteSetupEc2VM.
		/// </summary>
		private HtmlCodeValuesEc2VMNad nadVM;

		/// <summary>
		/// Construct an instance of this object.
		/// </summary>
		/// <param name="setup">The Concrete setup.</param>
		/// <param name="defaultSetup">The default Concrete setup.</param>
		/// <param name="memberTypeFilter">The member type filter for <see cref="ItemConcreteSetupVM"/>s.</param>
		/// <param name="checkTypeFilter">The check type filter for <see cref="ItemConcreteSetupVM"/>s.</param>
		/// <param name="codeType">For which cross-section is the CodeValues protocol intended.</param>
		public HtmlCodeValuesEc2ViewModel(IConcSetup setup, IConcSetup defaultSetup, MemberType memberTypeFilter, CheckTypes checkTypeFilter, int codeType) :
			base(setup, defaultSetup, memberTypeFilter, checkTypeFilter)
		{
			// The field must be assigned before Initvalues runs, because SetItemValue reads
			// codeType while each row is stored; with the call first, every item would be stamped
			// with the default 0. The base constructor has already run with setup and defaultSetup
			// by this point.
			this.codeType = codeType;
			Initvalues();
		}

		/// <summary>
		/// Gets and returns the size of enum <see cref="ValueId"/>.
		/// </summary>
		/// <returns></returns>
		protected override int SetupValueSize()
		{
			// Casts the SIZE member of ValueId to get the number of value slots. Literal indexes
			// used below, such as 42, 162 or 223, address the same ValuesArray directly instead of
			// through a named ValueId member.
			return (int)ValueId.SIZE;
		}

		/// <summary>
		/// Used to initialize values from <see cref="IConcSetup"/> setup and <see cref="IConcSetup"/> default setup
		/// to <see cref="ItemConcreteSetupVM"/>s.
		/// </summary>
		protected override void Initvalues()
		{
			// Only a ConcSetupEc2 is handled; for any other setup type the method returns before
			// touching nadVM or allocating the item array, so no rows are created. Because of this
			// early return, the chapter initializers can cast Setup without checking for null
			// again when called from here.
			ConcSetupEc2 s = Setup as ConcSetupEc2;
			if (s == null) return;
			// Builds a local dictionary that merges the code-values XAML resources from the
			// presentation assembly. A few rows read description text from it by key, for example
			// resources["GammaCFatName"]; the `as String` cast there yields null when the entry
			// found is not a string.
			ResourceDictionary resources = new ResourceDictionary();
			resources.MergedDictionaries.Add(new ResourceDictionary
			{
				Source =
						new Uri(
							"pack://application:,,,/CI.ConcServicePresentation;component/Presenters/CodeValuesPresenter/CodeValuesDictionary.xaml")
			});

			// get national annex data
			nadVM = null;
			// The setup's annex code selects which helper can supply annex-specific items. Each
			// listed annex gets its own HtmlCodeValuesEc2VMNad subclass built on the shared
			// resource dictionary, and the helper is consulted later, one value at a time, from
			// GetNadValue.
			NationalAnnexCode code = s.AnnexCode;
			switch (code)
			{
				case NationalAnnexCode.AUSTRIAN:
					{
						nadVM = new HtmlCodeValuesEc2VMNadAustrian(resources);
						break;
					}
				case NationalAnnexCode.BELGIUM:
					{
						nadVM = new HtmlCodeValuesEc2VMNadBelgium(resources);
						break;
					}
				case NationalAnnexCode.CZECH:
					{
						nadVM = new HtmlCodeValuesEc2VMNadCzech(resources);
						break;
					}
				case NationalAnnexCode.DUTCH:
					{
						nadVM = new HtmlCodeValuesEc2VMNadDutch(resources);
						break;
					}
				case NationalAnnexCode.POLISH:
					{
						nadVM = new HtmlCodeValuesEc2VMNadPolish(resources);
						break;
					}
				case NationalAnnexCode.SINGAPORE:
					{
						nadVM = new HtmlCodeValuesEc2VMNadSingapore(resources);
						break;
					}
				case NationalAnnexCode.SLOVAK:
					{
						nadVM = new HtmlCodeValuesEc2VMNadSlovak(resources);
						break;
					}
				case NationalAnnexCode.GERMAN:
					{
						nadVM = new HtmlCodeValuesEc2VMNadGerman(resources);
						break;
					}
				case NationalAnnexCode.BRITISH:
					{
						nadVM = new HtmlCodeValuesEc2VMNadBritish(resources);
						break;
					}
				// The common annex has no annex-specific helper, so nadVM stays null and
				// GetNadValue falls back to plain items for every row.
				case NationalAnnexCode.COMMON:
					{
						nadVM = null;
						break;
					}
				// Any annex code not listed in the cases above ends initialization with
				// NotImplementedException before the item array is allocated.
				// NationalAnnexCode.FRENCH, offered in the crack-width template of
				// InitValuesChapter7, is not among these cases, so a setup whose AnnexCode is
				// FRENCH reaches this branch.
				default:
					{
						throw new NotImplementedException("HtmlCodeValuesEc2ViewModel:Initvalues");
					}

			}

			// A new array sized by Count replaces any earlier one before the chapters store their
			// rows.
			itemsConcreteSetupVM = new ItemConcreteSetupVM[Count];

			// The chapters run in this fixed order only after nadVM has been chosen, because most
			// of their rows are created through GetNadValue, which reads nadVM. The general
			// calculation rows after the chapters do not depend on the helper.
			InitValuesChapter2(resources);
			InitValuesChapter3(resources);
			InitValuesChapter5(resources);
			InitValuesChapter6(resources);
			InitValuesChapter7(resources);
			InitValuesChapter8(resources);
			InitValuesChapter9(resources);
			InitValuesChapter12(resources);

			//----------------------------------------------------------------------------------------------
			int index = ValueId.LIMIT_CHECK;
			// General calculation rows follow. They are built directly from the setup value rather
			// than through GetNadValue, so no annex helper can replace them. Though declared as
			// ItemConcreteSetupVM, the object is an ItemConcreteSetupEc2VM, so SetItemValue still
			// stamps it with codeType. The converter array holds a single CheckValueConverter.
			ItemConcreteSetupVM item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				ValueConverter = new object[] { new CheckValueConverter() },
				CheckType = (int)CheckTypes.ALL,
				MemberType = (int)MemberType.ALL,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_LimitCheckValueName,
				SourceDescription = new String[] { Resources.CodeValuesDictionary_LimitCheckValueDesc }
			};
			SetItemValue(item, index);

			index = ValueId.MAX_DISPLAY_CHECK;
			// Like the limit check row, CodeType is CrossSectionType.ALL, so the codeType test in
			// GetSetupItem is skipped for it and only the presence and default-value tests can
			// drop it.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				ValueConverter = new object[] { new CheckValueConverter() },
				CheckType = (int)CheckTypes.ALL,
				MemberType = (int)MemberType.ALL,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_MaxDisplayCheckValueName,
				SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxDisplayCheckValueDesc }
			};
			SetItemValue(item, index);

			index = ValueId.ITERATION_PRECISSION;
			// Two converters with two prefixes describe a two-part value: the relative part is
			// shown through CoeffConverter and the absolute part through ForceConverter. The
			// Prefixes and ValueConverter arrays have the same length and are kept in the same
			// order.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				ValueConverter = new object[] { new CoeffConverter(), new ForceConverter() },
				Prefixes = new String[] { Resources.CodeValuesDictionary_Relative, Resources.CodeValuesDictionary_Absolute },
				CheckType = (int)CheckTypes.ALL,
				MemberType = (int)MemberType.ALL,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_IterationPrecissionName,
				SourceDescription = new String[] { Resources.CodeValuesDictionary_IterationPrecissionDesc }
			};
			SetItemValue(item, index);

			index = ValueId.ITERATION_STEPS;
			// An empty converter array and no SourceDescription, so the iteration step count is
			// described by its name alone.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				ValueConverter = new object[] { },
				CheckType = (int)CheckTypes.ALL,
				MemberType = (int)MemberType.ALL,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_IterationStepsName
			};
			SetItemValue(item, index);

			index = ValueId.PLANE_DIAGRAM_COUNT;
			// Unlike the rows above that use CheckTypes.ALL, this row and the division-strain row
			// below are tagged only with CheckTypes.STRESS.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				ValueConverter = new object[] { },
				CheckType = (int)CheckTypes.STRESS,
				MemberType = (int)MemberType.ALL,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_PlaneDiagramCountName,
				SourceDescription = new String[] { Resources.CodeValuesDictionary_PlaneDiagramCountDesc }
			};
			SetItemValue(item, index);

			index = ValueId.DIVISION_STRAIN;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				ValueConverter = new object[] { },
				CheckType = (int)CheckTypes.STRESS,
				MemberType = (int)MemberType.ALL,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_DivisionStrainName,
				SourceDescription = new String[] { Resources.CodeValuesDictionary_DivisionStrainDesc }
			};
			SetItemValue(item, index);

			index = ValueId.NEGLECT_REDISTRIBUTION_OF_MOMENTS;
			// Uses CheckValueConverter, like the limit check rows. The short resource text becomes
			// the name and the full text becomes the description.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				ValueConverter = new object[] { new CheckValueConverter() },
				CheckType = (int)CheckTypes.ALL,
				MemberType = (int)MemberType.ALL,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_NameNeglectRedistributionOfMomentsShort,
				SourceDescription = new String[] { Resources.CodeValuesDictionary_NameNeglectRedistributionOfMoments }
			};
			SetItemValue(item, index);

			index = ValueId.TABLE_45N;
			// CheckType is the literal 32768 rather than a CheckTypes member, and CodeType is 2.
			// With filters on, codeType 2 passes (2 & 2 = 2) while codeType 1 fails (1 & 2 = 0).
			// No ValueConverter is assigned, so the item keeps whatever it holds by default.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				CheckType = 32768,
				MemberType = (int)MemberType.ALL,
				CodeType = 2,
				Name = Resources.CodeValuesDictionary_table45n,
				SourceDescription = new String[] { Resources.CodeValuesDictionary_table45nTT }
			};
			SetItemValue(item, index);

			// Interaction Diagram.
			index = ValueId.INTERACTION_DIAGRAM_CHECK_TYPE;
			// An enumeration template stands in for converters on this row. Each AddItem pairs an
			// IntDiagCheckMethod member with the text shown for it, and the item receives the
			// template instead of a ValueConverter array.
			ItemConcreteSetupTemplateEnum template = new ItemConcreteSetupTemplateEnum();
			template.AddItem(IntDiagCheckMethod.NuMuMu, "NuMuMu");
			template.AddItem(IntDiagCheckMethod.NuMM, "NuMM");
			template.AddItem(IntDiagCheckMethod.NMuMu, "NMuMu");
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				Template = template,
				CheckType = (int)CheckTypes.STRESS,
				MemberType = (int)MemberType.ALL,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_InteractionDiagramCheckTypeName
			};
			SetItemValue(item, index);

			// The literal index 162 addresses ValuesArray directly instead of through a ValueId
			// name. The single null converter entry leaves the value without a converter.
			index = 162;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				ValueConverter = new object[] { null },
				CheckType = (int)CheckTypes.ALL,
				MemberType = (int)MemberType.ALL,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_NoTendonExclusionText,
				SourceDescription = new String[] { Resources.CodeValuesDictionary_NoTendonExclusionDescr }
			};
			SetItemValue(item, index);

			// vestigial resistance.
			index = ValueId.VESTIGIAL_RESISTANCE;
			// The three resource texts are joined with single spaces into one string, so the
			// SourceDescription array still holds exactly one entry.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				ValueConverter = new object[] { null },
				CheckType = (int)CheckTypes.ALL,
				MemberType = (int)MemberType.ALL,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_VestigalResistanceText,
				SourceDescription = new String[]
							{
								Resources.CodeValuesDictionary_VestigalResistanceDescrTitle + " " +
								Resources.CodeValuesDictionary_VestigalResistanceDescrTooltipOFF + " " +
								Resources.CodeValuesDictionary_VestigalResistanceDescrTooltipON
							},
			};
			SetItemValue(item, index);

			// Simplified cross-section model.
			index = ValueId.SIMPLIFIED_CSS_MODEL;
			// MemberType is the literal 15 instead of MemberType.ALL, and the single null
			// converter entry leaves the value unconverted.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc)
			{
				Present = true,
				ValueConverter = new object[] { null },
				CheckType = (int)CheckTypes.ALL,
				MemberType = 15,
				CodeType = (int)CrossSectionType.ALL,
				Name = Resources.CodeValuesDictionary_SimplifiedCssModelText,
				SourceDescription = new String[]
							{
								Resources.CodeValuesDictionary_SimplifiedCssModelTooltip
							}
			};
			SetItemValue(item, index);
		}

		/// <summary>
		/// Used to get ItemConcreteSetupVM with filtred value.
		/// </summary>
		/// <param name="id"> Id of requested ItemConcreteSetupVM. </param>
		/// <param name="checkFilters"> If true method check filter cross section type, member type and checktype. </param>
		/// <returns></returns>
		internal override ItemConcreteSetupVM GetSetupItem(int id, bool checkFilters)
		{
			// Starts from the base lookup, which also receives checkFilters, then adds the
			// Eurocode 2 rules below. Every rule signals exclusion by returning null.
			ItemConcreteSetupVM r = base.GetSetupItem(id, checkFilters);
			// Absent rows and rows whose Present flag is false are never returned, whatever
			// checkFilters says.
			if (r == null || !r.Present)
				return null;

			if (checkFilters)
			{
				// With filters on, a row whose CodeType is not CrossSectionType.ALL must share at
				// least one bit with this protocol's codeType. Example: codeType 1 against a row
				// with CodeType 2 gives 1 & 2 = 0, so the row is hidden. The same codeType against
				// CodeType 7 gives 1 & 7 = 1, so the row passes.
				if (r.CodeType != (int)CrossSectionType.ALL)
				{
					if ((codeType & r.CodeType) == 0)
						return null;
				}
			}

			// The default-value test runs even when checkFilters is false. It applies only when
			// DefaultSetup is a ConcSetupEc2. With no default setup, or one of another type, every
			// present row that passed the code filter is returned.
			if (DefaultSetup != null)
			{
				ConcSetupEc2 s = DefaultSetup as ConcSetupEc2;
				if (s != null)
				{
					SetupValueBase value = r.SetupValueBase;
					SetupValueBase valueDef = s.ValuesArray[r.GetSetupIndex()];

					// The row's current value is compared with the default setup's value at the
					// index reported by GetSetupIndex. When IsEqual reports a match the row is
					// dropped, so the protocol lists only values that differ from the defaults.
					if (value.IsEqual(valueDef))
						return null;
				}
			}
			// Reached for a present row that passed the code filter and differs from its default,
			// or for which no default comparison was made.
			return r;
		}

		/// <summary>
		/// Used to initialize Setups values from chapter 02 with filter.
		/// </summary>
		private void InitValuesChapter2(ResourceDictionary resources)
		{
			// Every chapter 2 row comes from GetNadValue, so with an annex helper selected any of
			// these partial factors can be supplied by the annex. Unlike the other chapters, this
			// one never reads the setup directly.
			int index = ValueId.GAMMA_C;
			ItemConcreteSetupEc2VM item = GetNadValue(index);
			item.Present = true;
			// Two CoeffConverter entries with persistent and accidental prefixes make a two-part
			// value. The γ rows for c, s and sp share this layout, the literal check type 41534,
			// CodeType 7 and the equation references.
			item.ValueConverter = new object[] { new CoeffConverter(), new CoeffConverter() };
			item.Prefixes = new String[] { Resources.CodeValuesDictionary_persistent, Resources.CodeValuesDictionary_accidental1 };
			item.CheckType = 41534;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			// WriteSubscriptValue builds the symbol with its subscript, and ToString turns the
			// result into the text stored as Name. Most symbol names in this file are produced the
			// same way.
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("γ", "c").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_GammaCName };
			item.DescriptionEquations = "(3.15),(3.16)";
			SetItemValue(item, index);

			index = ValueId.GAMMA_S;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter(), new CoeffConverter() };
			item.Prefixes = new String[] { Resources.CodeValuesDictionary_persistent, Resources.CodeValuesDictionary_accidental1 };
			item.CheckType = 41534;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("γ", "s").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_GammaSName };
			item.DescriptionEquations = "(3.15),(3.16)";
			SetItemValue(item, index);

			index = ValueId.GAMMA_SP;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter(), new CoeffConverter() };
			item.Prefixes = new String[] { Resources.CodeValuesDictionary_persistent, Resources.CodeValuesDictionary_accidental1 };
			item.CheckType = 41534;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("γ", "sp").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_GammaSPName };
			item.DescriptionEquations = "(3.15),(3.16)";
			SetItemValue(item, index);

			// The F,fat factor has one converter and no prefixes or equation references, unlike
			// the fatigue material factors below, which keep two converters and the (3.15),(3.16)
			// references.
			index = ValueId.GAMMA_CFAT;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 32768;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("γ", "F,fat").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_gammaFFatName };
			SetItemValue(item, index);

			// The description comes from the merged XAML dictionary by key instead of a generated
			// resource property. Two converters are set without Prefixes, so neither part gets a
			// label from this row.
			index = ValueId.GAMMA_CFAT_CONCRETE;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter(), new CoeffConverter() };
			item.CheckType = 32768;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("γ", "c,fat").ToString();
			item.SourceDescription = new String[] { resources["GammaCFatName"] as String };
			item.DescriptionEquations = "(3.15),(3.16)";
			SetItemValue(item, index);

			index = ValueId.GAMMA_SFAT;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter(), new CoeffConverter() };
			item.CheckType = 32768;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("γ", "s,fat").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_GammaSFatName };
			item.DescriptionEquations = "(3.15),(3.16)";
			SetItemValue(item, index);

			index = ValueId.GAMMA_SPFAT;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter(), new CoeffConverter() };
			item.CheckType = 32768;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("γ", "sp,fat").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_GammaSPFatName };
			item.DescriptionEquations = "(3.15),(3.16)";
			SetItemValue(item, index);
		}

		/// <summary>
		/// Used to initialize Setups values from chapter 03 with filter.
		/// </summary>
		/// <param name="resources"> Resources with descriptions. </param>
		private void InitValuesChapter3(ResourceDictionary resources)
		{
			// Used only for the rows built directly from ValuesArray; rows from GetNadValue do
			// their own lookup.
			ConcSetupEc2 s = Setup as ConcSetupEc2;

			int index = ValueId.END_OF_CURING;
			// End of curing is built straight from the setup value, so it never gets an
			// annex-specific item even when an annex helper exists. It is shown with TimeConverter
			// under the literal check type 256.
			ItemConcreteSetupEc2VM item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { new TimeConverter() };
			item.CheckType = 256;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("t", "s").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_EndOfCuringName };
			item.DescriptionEquations = "(3.10)";
			SetItemValue(item, index);

			// The name joins two subscripted symbols, ε with ud and /ε with uk, into one ratio
			// label. The second part is appended by string concatenation, which calls its
			// ToString.
			index = ValueId.C_EPS_UD_BY_EPS_UK;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 41534;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ε", "ud").ToString() + ProtocolHelpersCs.WriteSubscriptValue("/ε", "uk");
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_CoeffEpsudByEpsukName };
			SetItemValue(item, index);

			// The αcc and αct rows come in pairs: the _A_I rows carry CodeType 1 and the _A_II
			// rows CodeType 2. With filters on, codeType 1 keeps only the _A_I rows (1 & 2 = 0),
			// and codeType 2 keeps only the _A_II rows.
			index = ValueId.ALPHA_CC_A_I;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 41534;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("α", "cc").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_Alphacc_92_1_1Name };
			item.DescriptionEquations = "(3.15)";
			SetItemValue(item, index);

			index = ValueId.ALPHA_CT_A_I;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 41534;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("α", "ct").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_Alphact_92_1_1Name };
			item.DescriptionEquations = "(3.16)";
			SetItemValue(item, index);

			index = ValueId.ALPHA_CC_A_II;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 41534;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("α", "cc").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_Alphacc_92_2Name };
			item.DescriptionEquations = "(3.15)";
			SetItemValue(item, index);

			index = ValueId.ALPHA_CT_A_II;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 41534;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("α", "ct").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_Alphact_92_2Name };
			item.DescriptionEquations = "(3.16)";
			SetItemValue(item, index);


			//----------------------------------------------------------------------------------------------
			index = ValueId.FCTM;
			// Built directly with an empty converter array, MemberType 1 and check type 128. No
			// SourceDescription is given, so only the symbol and the equation reference describe
			// it.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { };

			item.CheckType = 128;
			item.MemberType = 1;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("f", "ctm").ToString();
			item.DescriptionEquations = "(3.23)";
			SetItemValue(item, index);

			index = ValueId.FP1K;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 41534;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("f", "pk0,1k").ToString() + ProtocolHelpersCs.WriteSubscriptValue("/f", "pk");
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_CoeffEpsudByEpsuk_pName };
			SetItemValue(item, index);

			index = ValueId.HIGH_STRENGTH_CONCRETE;
			// Present is not assigned for this row or the inner perimeter row below, so whether
			// GetSetupItem returns them depends on the Present value the created item already has.
			// This row also gets no ValueConverter.
			item = GetNadValue(index);
			item.CheckType = (int)(CheckTypes.ALL);
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_HighStrengthConcrete;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_HighStrengthConcreteTT };
			SetItemValue(item, index);

			index = ValueId.INNER_PERIMETER;
			// Same setup as the row above, but with a single CoeffConverter for the value.
			item = GetNadValue(index);
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)(CheckTypes.ALL);
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_InnerPerimeter;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_InnerPerimeterTT };
			SetItemValue(item, index);
		}

		/// <summary>
		/// Used to initialize Setups values from chapter 05 with filter.
		/// </summary>
		/// <param name="resources"> </param>
		private void InitValuesChapter5(ResourceDictionary resources)
		{

			ConcSetupEc2 s = Setup as ConcSetupEc2;

			// Angle deviation.
			int index = ValueId.THETA_0;
			// θ0 is limited to MemberType 2 instead of MemberType.ALL, while its check type is
			// CheckTypes.ALL.
			ItemConcreteSetupEc2VM item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)CheckTypes.ALL;
			item.MemberType = 2;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("θ", "0").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_5_2_5_Theta0Name };
			item.DescriptionEquations = "(5.1)";
			SetItemValue(item, index);

			index = ValueId.GAMME_C_E;
			// γce is built directly from the setup value, so the annex helper is never asked for
			// it, even though the surrounding rows go through GetNadValue.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 41534;
			item.MemberType = 2;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("γ", "ce").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_5_8_6_3_GammaCeName };
			SetItemValue(item, index);

			// k1, k2, k7 and k8 share one layout: annex-aware creation, one CoeffConverter,
			// CheckTypes.ALL, MemberType.ALL and an equation reference. Only the subscript,
			// description and equation change.
			index = ValueId.K_1;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)CheckTypes.ALL;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "1").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_5_10_2_1_1_K1Name };
			item.DescriptionEquations = "(5.41)";
			SetItemValue(item, index);

			index = ValueId.K_2;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)CheckTypes.ALL;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "2").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_5_10_2_1_1_K2Name };
			item.DescriptionEquations = "(5.41)";
			SetItemValue(item, index);

			index = ValueId.K_7;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)CheckTypes.ALL;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "7").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_5_10_3_2_K7Name };
			item.DescriptionEquations = "(5.43)";
			SetItemValue(item, index);

			index = ValueId.K_8;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)CheckTypes.ALL;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "8").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_5_10_3_2_K8Name };
			item.DescriptionEquations = "(5.43)";
			SetItemValue(item, index);

			index = ValueId.RHO_SUP_PRE;
			// The four r rows for pre- and post-tensioning differ only in subscript and
			// description. Each has one CoeffConverter, the literal check type 128 and no equation
			// reference.
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 128;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("r", "sup, pre").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_5_10_9_r_sup_preName };
			SetItemValue(item, index);

			index = ValueId.RHO_INF_PRE;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 128;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("r", "inf, pre").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_5_10_9_r_inf_preName };
			SetItemValue(item, index);

			index = ValueId.RHO_SUP_POST;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 128;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("r", "sup, post").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_5_10_9_r_sup_postName };
			SetItemValue(item, index);

			index = ValueId.RHO_INF_POST;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 128;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("r", "inf, post").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_5_10_9_r_inf_postName };
			SetItemValue(item, index);
		}

		/// <summary>
		/// Used to initialize Setups values from chapter 06 with filter.
		/// </summary>
		/// <param name="resources"> </param>
		private void InitValuesChapter6(ResourceDictionary resources)
		{
			ConcSetupEc2 s = Setup as ConcSetupEc2;

			// The local is typed ItemConcreteSetupVM so it can hold rows from both creation paths.
			// The joint row gets no ValueConverter.
			int index = ValueId.JOINT;
			ItemConcreteSetupVM item = GetNadValue(index);
			item.Present = true;
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_tableJoints;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_tableJointsTT };
			SetItemValue(item, index);

			// The 6.3N and 6.4N tables each appear twice: the _RC rows with CodeType 1 and the _PT
			// rows with CodeType 2, sharing names and headers. The codeType filter in GetSetupItem
			// decides which copy a protocol keeps.
			index = ValueId.TABLE_63N_RC;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 32768;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 1;
			item.Name = Resources.CodeValuesDictionary_table63N;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_table63NHeader };
			SetItemValue(item, index);

			index = ValueId.TABLE_64N_RC;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 32768;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 1;
			item.Name = Resources.CodeValuesDictionary_table64N;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_table64NHeader };
			SetItemValue(item, index);

			index = ValueId.TABLE_63N_PT;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 32768;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 2;
			item.Name = Resources.CodeValuesDictionary_table63N;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_table63NHeader };
			SetItemValue(item, index);

			index = ValueId.TABLE_64N_PT;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 32768;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 2;
			item.Name = Resources.CodeValuesDictionary_table64N;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_table64NHeader };
			SetItemValue(item, index);

			index = ValueId.TABLE_6_101N;
			// Table 6.101N is built directly and tagged only with CodeType 2, so with filters on,
			// a codeType without bit 2, such as 1, hides it.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = 32768;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 2;
			item.Name = Resources.CodeValuesDictionary_table6101N;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_table6101NHeader };
			SetItemValue(item, index);

			// The template is filled before index is set. It lists the four MinimumEccentricity
			// choices with their display texts and is attached to the row below in place of
			// converters.
			ItemConcreteSetupTemplateEnum template = new ItemConcreteSetupTemplateEnum();
			template.AddItem(MinimumEccentricity.First, ServicePointResources.MinimumEccentricity_First);
			template.AddItem(MinimumEccentricity.WithoutBending, ServicePointResources.MinimumEccentricity_WithoutBending);
			template.AddItem(MinimumEccentricity.Total, ServicePointResources.MinimumEccentricity_Total);
			template.AddItem(MinimumEccentricity.Off, ServicePointResources.MinimumEccentricity_Off);
			index = ValueId.MINIMUM_ECCENTRICITY;
			item = GetNadValue(index);
			item.Template = template;
			item.Present = true;
			// The converter array and description are set to null and the equation text to an
			// empty string, so the row carries only its name and its template.
			item.ValueConverter = null;
			item.CheckType = (int)CheckTypes.ALL;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ServicePointResources.MinimumEccentricity;
			item.SourceDescription = null;
			item.DescriptionEquations = "";
			SetItemValue(item, index);

			// The cRd,c, k1 and νmin rows below all point to equation (6.2a) and share
			// CheckTypes.SHEAR with MemberType 15.
			index = ValueId.CRDC;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("c", "rdc").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_CoeffCrdcDescr };
			item.DescriptionEquations = "(6.2a)";
			SetItemValue(item, index);

			index = ValueId.K1;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "1").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_CoeffK1Descr };
			item.DescriptionEquations = "(6.2a)";
			SetItemValue(item, index);

			index = ValueId.VMIN;
			item = GetNadValue(index);
			item.Present = true;
			// A single null converter entry, so νmin is given no converter, unlike the
			// neighbouring shear coefficients that use CoeffConverter.
			item.ValueConverter = new object[] { null };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ν", "min").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_CoeffVminDescr };
			item.DescriptionEquations = "(6.2a)";
			SetItemValue(item, index);

			index = ValueId.NI;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = "ν";
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_CoeffNiDescr };
			item.DescriptionEquations = "(6.5)";
			SetItemValue(item, index);

			index = ValueId.TETA;
			// θ itself and θmax are built directly and shown through AngleConverter. θmin between
			// them goes through GetNadValue, so it alone can come from the annex helper.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { new AngleConverter() };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = "θ";
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_ThetaName };
			item.DescriptionEquations = "(6.8), (6.9), (6.13), (6.14)";
			SetItemValue(item, index);

			index = ValueId.TETA_MIN;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new AngleConverter() };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("θ", "min").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_ThetaMinName };
			SetItemValue(item, index);

			index = ValueId.TETA_MAX;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { new AngleConverter() };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("θ", "max").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_ThetaMaxName };
			SetItemValue(item, index);

			// ν1 appears twice with the same name, description and equations: NI_1_RC under
			// CodeType 1 and NI_1_PT under CodeType 2.
			index = ValueId.NI_1_RC;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = 15;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ν", "1").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_CoeffNi1Descr };
			item.DescriptionEquations = "(6.9), (6.14)";
			SetItemValue(item, index);

			index = ValueId.NI_1_PT;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = 15;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ν", "1").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_CoeffNi1Descr };
			item.DescriptionEquations = "(6.9), (6.14)";
			SetItemValue(item, index);

			index = ValueId.ALPHA_CW;
			item = GetNadValue(index);
			item.Present = true;
			// Two converter entries, the first null and the second CoeffConverter, describe a
			// two-part value without prefixes. ρw,max below uses the same pair shape.
			item.ValueConverter = new object[] { null, new CoeffConverter() };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("α", "cw").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_AlphaCwDescr };
			item.DescriptionEquations = "(6.9), (6.14)";
			SetItemValue(item, index);

			index = ValueId.RHO_W_MAX;
			// Built directly, with MemberType 1 and the literal check type 512 instead of
			// CheckTypes.SHEAR.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { null, new CoeffConverter() };
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "w,max").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_RhoWMaxDescr };
			item.DescriptionEquations = "(6.12)";
			SetItemValue(item, index);

			// A single null converter entry; the value is shown without a converter.
			index = ValueId.NEGLECT_CRACKING_STATUS;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { null };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_NeglectCrackingStatusName;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NeglectCrackingStatusDescr };
			SetItemValue(item, index);

			index = ValueId.USER_VALUES_FOR_SHEAR_DB_RC;
			// The prefixes "d = h *" and "z = d *" label the two CoeffConverter parts in the same
			// order.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter(), new CoeffConverter() };
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = (int)(MemberType.ALL);
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_UserValuesForShearName;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_UserValuesForShearDesc };
			item.Prefixes = new String[] { "d = h *", "z = d *" };
			SetItemValue(item, index);

			index = ValueId.NCYCLES;
			// The postfix is "* 10" with a superscript 6, built by WriteSuperscriptValue, so the
			// cycle count is followed by that multiplier text.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 32768;
			item.MemberType = (int)(MemberType.ALL);
			item.CodeType = 7;
			item.Name = "N";
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NcyclesFat };
			item.Postfixes = new String[] { ProtocolHelpersCs.WriteSuperscriptValue("* 10", "6").ToString() };
			SetItemValue(item, index);

			index = ValueId.K1_FAT;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 32768;
			item.MemberType = (int)(MemberType.ALL);
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "1").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_k1Fat };
			item.DescriptionEquations = "(6.76)";
			SetItemValue(item, index);

			index = ValueId.FATIGUE_METHOD;
			// A new template instance is created for each enum row, so the fatigue row and the
			// joint shear row below keep separate choice lists. The fatigue choices are shown by
			// their clause references.
			template = new ItemConcreteSetupTemplateEnum();
			template.AddItem(FatigueMethodConcreteUnderCompression_1992_1_1.Item2, "6.8.7 (1)");
			template.AddItem(FatigueMethodConcreteUnderCompression_1992_1_1.Item1176, "6.8.7 (2)");

			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.Template = template;
			item.CheckType = 32768;
			item.MemberType = (int)(MemberType.ALL);
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_fatigue;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_DescriptionOfFatigueMethod };
			SetItemValue(item, index);

			index = ValueId.JOINT_SHEAR_STRESS_TYPE;
			// Two choices, the code method and the delta-forces method, each shown with its
			// resource text.
			template = new ItemConcreteSetupTemplateEnum();
			template.AddItem(JointShearStressType.Code, Resources.CodeValuesDictionary_JointShearStressCode);
			template.AddItem(JointShearStressType.DeltaForces, Resources.CodeValuesDictionary_JointShearStressDeltaForces);

			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.Template = template;
			item.CheckType = (int)(CheckTypes.SHEAR);
			item.MemberType = (int)(MemberType.ALL);
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_JointShearStressTypeName;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_JointShearStressTypeDescr };
			SetItemValue(item, index);

			index = ValueId.STRUT_ANGLE_OPTIMALIZATION;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = (int)(CheckTypes.SHEAR);
			item.MemberType = (int)(MemberType.ALL);
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_StrutAngleOptimalizationName;
			// The second converter entry is a StrutAngleMethodConverter from the presentation
			// namespace, the only use of it in this file. The first entry is null.
			item.ValueConverter = new object[] { null, new ConcServicePresentation.Presenters.StrutAngleMethodConverter() };
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_StrutAngleOptimalizationDescr };
			SetItemValue(item, index);

			index = ValueId.LIMIT_LEVER_ARM;
			// The four shear rows from here to the end of the method set only check type, member
			// type, code type and name. Present, converters and descriptions are not assigned, so
			// they keep whatever the created item holds.
			item = GetNadValue(index);
			item.CheckType = (int)(CheckTypes.SHEAR);
			item.MemberType = (int)(MemberType.ALL);
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_LimitLeverArm;
			SetItemValue(item, index);

			index = ValueId.INCREASE_JOINT_RESISTANCE;
			item = GetNadValue(index);
			item.CheckType = (int)(CheckTypes.SHEAR);
			item.MemberType = (int)(MemberType.ALL);
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_IncreaseJointResistance;
			SetItemValue(item, index);

			index = ValueId.DEFORMATION_OF_COMPRESSION_STRUTS;
			item = GetNadValue(index);
			item.CheckType = (int)(CheckTypes.SHEAR);
			item.MemberType = (int)(MemberType.ALL);
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_Equation629;
			SetItemValue(item, index);

			index = ValueId.MAXIMUM_LENGTH_OF_INCLINED_COMPRESSION_STRUTS;
			item = GetNadValue(index);
			item.CheckType = (int)(CheckTypes.SHEAR);
			item.MemberType = (int)(MemberType.ALL);
			item.CodeType = 7;
			item.Name = Resources.CodeValuesDictionary_Equation631;
			SetItemValue(item, index);
		}

		/// <summary>
		/// Used to initialize Setups values from chapter 07 with filter.
		/// </summary>
		/// <param name="resources"> </param>
		private void InitValuesChapter7(ResourceDictionary resources)
		{
			ConcSetupEc2 s = Setup as ConcSetupEc2;

			// The crack-width limit tables appear twice: TABLE_7_2_RC with CodeType 1 and
			// TABLE_7_2_PT with CodeType 2. Both use the literal check type 64 and no converter.
			int index = ValueId.TABLE_7_2_RC;
			ItemConcreteSetupVM item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("w", "max").ToString();
			SetItemValue(item, index);

			index = ValueId.TABLE_7_2_PT;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("w", "max").ToString();
			SetItemValue(item, index);

			// The crack coefficients k1 to k5 share check type 128, MemberType 15 and one
			// CoeffConverter each; only the subscript and description change.
			index = ValueId.CRACK_COEFFICIENT_K1_RC;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 128;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "1").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_7_2_K1Name };
			SetItemValue(item, index);

			index = ValueId.CRACK_COEFFICIENT_K2;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 128;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "2").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_7_2_K2Name };
			SetItemValue(item, index);

			index = ValueId.CRACK_COEFFICIENT_K3;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 128;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "3").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_7_2_K3Name };
			SetItemValue(item, index);

			index = ValueId.CRACK_COEFFICIENT_K4;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 128;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "4").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_7_2_K4Name };
			SetItemValue(item, index);

			index = ValueId.CRACK_COEFFICIENT_K5;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 128;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "5").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_7_2_K5Name };
			SetItemValue(item, index);

			index = ValueId.CRACKS_PASS_THROUGH;
			// This row and the four after it use CodeType 4. With filters on they pass for
			// codeType 4 or 7, but not for 3, because 3 & 4 = 0.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { null };
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 4;
			item.Name = Resources.CodeValuesDictionary_CracksPassThroughText;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_CracksPassThroughDescr };
			SetItemValue(item, index);

			index = ValueId.CRACK_WIDTH_K1;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			// Two CrackWidthConverter parts are labelled with the hd/h bounds, and the description
			// is read from the XAML dictionary by key.
			item.ValueConverter = new object[] { new CrackWidthConverter(), new CrackWidthConverter() };
			item.Prefixes = new String[] { "hd/h≤5", "hd/h≥35" };
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 4;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("w", "K1").ToString();
			item.SourceDescription = new String[] { resources["NA_EN1992_3_CrackWidth"] as String };
			SetItemValue(item, index);

			index = ValueId.CRACK_WIDTH_K1_TABLE_C1_2;
			// The table C1.2 row mirrors the row above but goes through GetNadValue, reads a
			// different XAML description and leaves Present unassigned.
			item = GetNadValue(index);
			item.ValueConverter = new object[] { new CrackWidthConverter(), new CrackWidthConverter() };
			item.Prefixes = new String[] { "hd/h≤5", "hd/h≥35" };
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 4;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("w", "K1").ToString();
			item.SourceDescription = new String[] { resources["NA_EN1992_3_CrackWidth_XA2_XA3_XF2_XF3_XF4"] as String };
			SetItemValue(item, index);

			index = ValueId.MINIMUM_REINFORCEMENT_AREA;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.ValueConverter = new object[] { new PLConverter(), new CoeffConverter() };
			item.Prefixes = new String[] { "", "" };
			// The first postfix is the unit sign obtained by asking PLConverter to convert the
			// value 1 to a string with the "htmlSign" parameter. The second part's postfix is the
			// letter h.
			item.Postfixes = new String[] { (new PLConverter().Convert(1d, typeof(String), "htmlSign", null)).ToString(), "h" };
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 4;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("x", "min").ToString();
			item.SourceDescription = new String[] { resources["NA_EN1992_3_7_3_1_112_x_min"] as String };
			SetItemValue(item, index);

			index = ValueId.NATIONAL_ANEX;
			// The template offers COMMON, GERMAN and FRENCH as crack-width annex choices. These
			// only fill the choice list and do not affect which annex helper Initvalues selected.
			ItemConcreteSetupTemplateEnum template = new ItemConcreteSetupTemplateEnum();
			template.AddItem(NationalAnnexCode.COMMON, Resources.CodeValuesDictionary_CracWidthNationalAnnexCommon);
			template.AddItem(NationalAnnexCode.GERMAN, Resources.CodeValuesDictionary_CracWidthNationalAnnexGerman);
			template.AddItem(NationalAnnexCode.FRENCH, Resources.CodeValuesDictionary_CracWidthNationalAnnexFrench);

			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.Template = template;
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 4;
			item.Name = Resources.CodeValuesDictionary_NationaAnnex;
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NationaAnnexToolTip };
			SetItemValue(item, index);

			index = ValueId.CRACK_DISTRIBUTION_COEFFICIENT_K3;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "3").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_7_3_4_K3Name };
			item.DescriptionEquations = "(7.11)";
			SetItemValue(item, index);

			index = ValueId.CRACK_DISTRIBUTION_COEFFICIENT_K4;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "4").ToString();
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_7_3_4_K4Name };
			item.DescriptionEquations = "(7.11)";
			SetItemValue(item, index);

			index = ValueId.CRACK_DURATION_COEFFICIENT_KT;
			item = GetNadValue(index);
			item.Present = true;
			// kt has two coefficient parts labelled with short and long load duration, and its
			// description is read from the XAML dictionary.
			item.ValueConverter = new object[] { new CoeffConverter(), new CoeffConverter() };
			item.Prefixes = new String[] { Resources.CodeValuesDictionary_NA_LoadDurationShort, Resources.CodeValuesDictionary_NA_LoadDurationLong };
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("k", "t").ToString();
			item.SourceDescription = new String[] { resources["NA_LoadDurationName"] as String };
			item.DescriptionEquations = "(7.9)";
			SetItemValue(item, index);

			index = ValueId.MAX_CRACK_ROADWAY_DIN_EN_1992_2;
			// The DIN rows take their names from static Text0000 members of setup table types and
			// carry no converter or description. The road, rail and public-field tables use
			// CodeType 2.
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 2;
			item.Name = SetupTable_W_max_1992_2_Roadway_DIN.Text0000;
			SetItemValue(item, index);

			index = ValueId.MAX_CRACK_RAILWAY_DIN_EN_1992_2;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 2;
			item.Name = SetupTable_W_max_1992_2_Railway_DIN.Text0000;
			SetItemValue(item, index);

			index = ValueId.MAX_CRACK_DIN_EN_1992_2_PUBLIC_FIELDS_DE;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 64;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 2;
			item.Name = SetupTableDIN_7_103DE.Text0000;
			SetItemValue(item, index);

			index = ValueId.MIN_AREA_DIN_EN_1992_2_TABLE_7_4N_DE;
			item = GetNadValue(index);
			item.Present = true;
			// Table 7.4N uses the literal check type 16384 and CodeType 1, unlike the crack rows
			// above it.
			item.CheckType = 16384;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 1;
			item.Name = SetupTable74N_1991_1_1.Text0000;
			SetItemValue(item, index);
		}

		/// <summary>
		/// Used to initialize Setups values from chapter 08 with filter.
		/// </summary>
		/// <param name="resources">Resources with description text.</param>
		private void InitValuesChapter8(ResourceDictionary resources)
		{
			ConcSetupEc2 s = Setup as ConcSetupEc2;

			// The minimum spacing rows hold several parts each. Here four prefixes and four
			// converters are given in the same order, with an empty prefix and a null converter in
			// the first slot.
			int index = ValueId.TENDON_MIN_LONG;
			ItemConcreteSetupEc2VM item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "l,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_DistanceName,
				Resources.CodeValuesDictionary_K1MultipleName,
				Resources.CodeValuesDictionary_K2IncrementName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter(),
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinLongReinfDistDesc };
			item.DescriptionEquations = "";
			SetItemValue(item, index);

			index = ValueId.TENDON_MIN_VERTICAL;
			// Vertical tendon spacing is built directly from the setup value and has three parts,
			// one fewer than the horizontal tendon and duct rows that follow.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "tv,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_AggregateSizeAddonName,
				Resources.CodeValuesDictionary_DiameterMultipleName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinTendonVertDistDesc };
			item.DescriptionEquations = "";
			SetItemValue(item, index);

			index = ValueId.TENDON_MIN_HORIZONTAL;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "th,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_AggregateSizeAddonName,
				Resources.CodeValuesDictionary_DiameterMultipleName,
				Resources.CodeValuesDictionary_DistanceName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter(),
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinTendonHorDistDesc };
			item.DescriptionEquations = "";
			SetItemValue(item, index);

			index = ValueId.DUCT_MIN_VERTICAL;
			// The duct spacing rows repeat the four-part layout of horizontal tendon spacing with
			// their own subscript and description, and like it are built directly.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "dv,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_AggregateSizeAddonName,
				Resources.CodeValuesDictionary_DiameterMultipleName,
				Resources.CodeValuesDictionary_DistanceName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter(),
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinDuctVertDistDesc };
			item.DescriptionEquations = "";
			SetItemValue(item, index);

			index = ValueId.DUCT_MIN_HORIZONTAL;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 15;
			item.CodeType = 7;
			// The horizontal duct row uses the "dh,min" subscript, matching the tendon rows above.
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "dh,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_AggregateSizeAddonName,
				Resources.CodeValuesDictionary_DiameterMultipleName,
				Resources.CodeValuesDictionary_DistanceName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter(),
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinDuctHorDistDesc };
			item.DescriptionEquations = "";
			SetItemValue(item, index);

			index = ValueId.TENDON_ENCLOSING_MIN_DIAMETER;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 15;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("Φ", "m,min").ToString();
			// The prefixes use the &lt; and &gt; entities so the comparison signs appear as text
			// in the HTML output. The first prefix is empty, like the leading slot in the other
			// multi-part rows.
			item.Prefixes = new String[]
			{
				"",
				ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString() + "&lt;= 16mm",
				ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString() + "&gt; 16mm"
			};
			// Postfixes place Φs after both coefficient parts, matching the prefixes by position.
			item.Postfixes = new String[]
			{
				"",
				ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString(),
				ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString()
			};
			item.ValueConverter = new object[]
			{
				null,
				new CoeffConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinDiameterOfMandrelStirrup };
			item.DescriptionEquations = "";
			SetItemValue(item, index);
		}

		/// <summary>
		/// Used to initialize Setups values from chapter 09 with filter.
		/// </summary>
		/// <param name="resources"> </param>
		private void InitValuesChapter9(ResourceDictionary resources)
		{
			ConcSetupEc2 s = Setup as ConcSetupEc2;

			// Chapter 9 rows use the literal check type 512 throughout, with the member type
			// literals 1, 2, 112 and 124. Each row's member and code type tags decide where it is
			// shown.
			int index = ValueId.RHO_L_MIN_BENT;
			ItemConcreteSetupEc2VM item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "l,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_RatioName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinLongReinfPercBeamDesc };
			item.DescriptionEquations = "(9.1N)";
			SetItemValue(item, index);

			// Same as the row above except CodeType 2 instead of 1; both share the name, prefixes,
			// converters and description.
			index = ValueId.RHO_L_MIN_BENT_PT;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "l,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_RatioName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinLongReinfPercBeamDesc };
			item.DescriptionEquations = "(9.1N)";
			SetItemValue(item, index);

			// The ρl,max rows form the same CodeType 1 and CodeType 2 pair, each with a two-part
			// layout whose first slot has no converter.
			index = ValueId.RHO_L_MAX_BENT;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "l,max").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxLongReinfPercBeamDesc };
			SetItemValue(item, index);

			index = ValueId.RHO_L_MAX_BENT_PT;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "l,max").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxLongReinfPercBeamDesc };
			SetItemValue(item, index);

			index = ValueId.MAXIMUM_REINFORCE_BAR_SPACE;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "l,max").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxAxialBrasDistanceDesc };
			SetItemValue(item, index);

			index = ValueId.RHO_W_MIN_BENT;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "w,min").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new CoeffConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinLongReinfPercBeamDesc };
			item.DescriptionEquations = "(9.5N)";
			SetItemValue(item, index);

			index = ValueId.MAXIMUM_SHEAR_REINFORCE_BAR_TRANSVERSE_DISTANCE;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "w,max").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new CoeffConverter(),
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxShearReinfDistBeamDesc };
			item.DescriptionEquations = "(9.6N)";
			SetItemValue(item, index);

			index = ValueId.MAXIMUM_SHEAR_REINFORCE_BAR_TRANSVERSE_DISTANCE_PT;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[]
			{
				null,
				new CoeffConverter()
			};
			// A two-part value; the "(1+cotg α) d " prefix labels the coefficient part, and the
			// first slot stays empty.
			item.SourceDescription = new String[]
			{
				Resources.CodeValuesDictionary_MaxShearReinfDistBeamDesc
			};
			item.Prefixes = new String[]
			{
				"",
				"(1+cotg α) d "
			};
			item.DescriptionEquations = "(9.7N)";
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "b,max").ToString();
			SetItemValue(item, index);

			index = ValueId.MAXIMUM_SHEAR_REINFORCE_BAR_TANGENTIAL_DISTANCE;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "t,max").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_DistanceName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[]
			{
				Resources.CodeValuesDictionary_MaxShearReinfTransDistDesc
			};
			item.DescriptionEquations = "(9.8N)";
			SetItemValue(item, index);

			index = ValueId.MIN_SHEAR_REINFORCE_SLAB;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			// MemberType 124 is used by this row and the next two, and again by the rows at
			// indexes 86 to 88 below.
			item.MemberType = 124;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "w,min").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new CoeffConverter()
			};
			item.SourceDescription = new String[]
			{
				Resources.CodeValuesDictionary_MinShearReinfPercSlabDesc
			};
			SetItemValue(item, index);

			index = ValueId.MAX_SHEAR_REINFORCE_SLAB;
			item = GetNadValue(index);
			item.Present = true;
			item.ValueConverter = new object[]
			{
				null,
				new CoeffConverter()
			};
			item.SourceDescription = new String[]
			{
				Resources.CodeValuesDictionary_MaxShearReinfDistSlabDesc
			};
			item.Prefixes = new String[]
			{
				"",
				"(1+cotg α) d"
			};
			item.DescriptionEquations = "(9.9)";
			item.CheckType = 512;
			item.MemberType = 124;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "max").ToString();
			SetItemValue(item, index);

			index = ValueId.MAX_SHEAR_REINFORCE_SLAB_TANGET;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 124;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "t,max").ToString();
			item.Prefixes = new String[]
			{
				"",
				"d *"
			};
			item.ValueConverter = new object[]
			{
				null,
				new CoeffConverter()
			};
			item.SourceDescription = new String[]
			{
				Resources.CodeValuesDictionary_MaxShearReinfTransDistSlabDesc
			};
			SetItemValue(item, index);

			// The literal indexes 42 to 47 address ValuesArray directly, and all of these rows use
			// MemberType 2.
			index = 42;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 2;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "l,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_RatioName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinLongReinfPercColumnDesc };
			item.DescriptionEquations = "(9.12N)";
			SetItemValue(item, index);

			index = 43;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 2;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "l,max").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxLongReinfPercColumnDesc };
			SetItemValue(item, index);

			index = 44;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 2;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("φ", "min").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinLongReinfDiamColumnName };
			SetItemValue(item, index);

			index = 45;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 2;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("n", "φ").ToString();
			// Both converter entries are null, so neither part of the bar count is converted.
			item.ValueConverter = new object[]
			{
				null,
				null
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinNoBarCircColumnName };
			SetItemValue(item, index);

			index = 46;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 2;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "ct,tmax").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_DistanceName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxShearReinfDistColumnDesc };
			SetItemValue(item, index);

			index = 47;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 2;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("φ", "w,min").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinShearReinfDiamColumnDescr };
			SetItemValue(item, index);

			// Index 182 repeats the row for index 47 with CodeType 2 instead of 1. The pairs
			// 83/188 and 84/189 below follow the same scheme.
			index = 182;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 2;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("φ", "w,min").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinShearReinfDiamColumnDescr };
			SetItemValue(item, index);

			// Indexes 79 to 85, 188 and 189 are the rows tagged with MemberType 112.
			index = 79;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 112;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "lv,min").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinVertReinfPercWallDesc };
			SetItemValue(item, index);

			index = 80;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 112;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "lv,max").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxVertReinfPercWallDesc };
			SetItemValue(item, index);

			index = 81;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 112;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "lv,max").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_DistanceName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxVertReinfDistWallDesc };
			SetItemValue(item, index);

			index = 82;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 112;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "lh,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_RatioName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinHorReinfPercWallDesc };
			SetItemValue(item, index);

			index = 83;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 112;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "lh,max").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxHorReinfDistWallDesc };
			SetItemValue(item, index);

			index = 188;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 112;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "lh,max").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxHorReinfDistWallDesc };
			SetItemValue(item, index);

			index = 84;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 112;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "db,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_RatioName,
				Resources.CodeValuesDictionary_AreaName
			};
			// The third part uses PLLConverter; only this row and its twin at index 189 use it.
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter(),
				new PLLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinReinfPercDeepBeamDesc };
			SetItemValue(item, index);

			index = 189;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 112;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "db,min").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_RatioName,
				Resources.CodeValuesDictionary_AreaName
			};
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter(),
				new PLLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinReinfPercDeepBeamDesc };
			SetItemValue(item, index);

			index = 85;
			// The rows at indexes 85 to 88 and 223 are built directly, so the annex helper is
			// never asked for them.
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 112;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "db,max").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxReinfDistDeepBeamDesc };
			SetItemValue(item, index);

			index = 86;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 124;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "lm,min").ToString();
			// A single null converter entry; the value is shown without a converter.
			item.ValueConverter = new object[] { null };
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinMainReinfPercSlabDesc };
			SetItemValue(item, index);

			index = 223;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "w,max").ToString();
			item.ValueConverter = new object[] { null };
			item.SourceDescription = new String[] { Resources.CodeValuesEc2DictionaryChapter09_MaxSpacingOfTorsionStirrups_Text };
			SetItemValue(item, index);

			index = 87;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 124;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "lm,max").ToString();
			item.ValueConverter = new object[] { null };
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MaxMainReinfPercSlabDesc };
			SetItemValue(item, index);

			index = 88;
			item = new ItemConcreteSetupEc2VM(s.ValuesArray[index] as SetupValueBaseEc);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 124;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("ρ", "lt,min").ToString();
			item.ValueConverter = new object[]
			{
				null,
				new ReinfRatioConverter()
			};
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_MinTransReinfPercSlabDesc };
			SetItemValue(item, index);

			// MIN_REINF_MAX_TANGENTIAL_DISTANCE and its _PT twin share every setting except
			// CodeType 1 and 2. The MAX_ pair below follows the same scheme under MemberType 124.
			index = ValueId.MIN_REINF_MAX_TANGENTIAL_DISTANCE;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "t,max").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_DistanceName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[]
			{
				Resources.CodeValuesDictionary_MaxMainReinfDistSlabDesc
			};
			item.DescriptionEquations = "(9.8N)";
			SetItemValue(item, index);

			index = ValueId.MIN_REINF_MAX_TANGENTIAL_DISTANCE_PT;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 1;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "t,max").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_DistanceName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[]
			{
				Resources.CodeValuesDictionary_MaxMainReinfDistSlabDesc
			};
			item.DescriptionEquations = "(9.8N)";
			SetItemValue(item, index);

			index = ValueId.MAX_REINF_MAX_TANGENTIAL_DISTANCE;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 124;
			item.CodeType = 1;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "lt,max").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_DistanceName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[]
			{
				Resources.CodeValuesDictionary_MaxTransReinfDistSlabDesc
			};
			SetItemValue(item, index);

			index = ValueId.MAX_REINF_MAX_TANGENTIAL_DISTANCE_PT;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = 512;
			item.MemberType = 124;
			item.CodeType = 2;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("s", "lt,max").ToString();
			item.Prefixes = new String[]
			{
				"",
				Resources.CodeValuesDictionary_DistanceName,
				Resources.CodeValuesDictionary_FactorName
			};
			item.ValueConverter = new object[]
			{
				null,
				new PLConverter(),
				new CoeffConverter()
			};
			item.SourceDescription = new String[]
			{
				Resources.CodeValuesDictionary_MaxTransReinfDistSlabDesc
			};
			SetItemValue(item, index);
		}

		/// <summary>
		/// Used to initialize Setups values from chapter 12 with filter.
		/// </summary>
		/// <param name="resources"> </param>
		private void InitValuesChapter12(ResourceDictionary resources)
		{
			ConcSetupEc2 s = Setup as ConcSetupEc2;

			// The chapter 12 rows are all annex-aware, tagged CheckTypes.SHEAR with
			// MemberType.ALL, and each has one CoeffConverter.
			int index = ValueId.ALPHA_CC_PT;
			ItemConcreteSetupEc2VM item = GetNadValue(index);
			item.Present = true;
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("α", "cc,pl").ToString();
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_Alphaccpl_92_1_1Name };
			item.DescriptionEquations = "(3.5)";
			SetItemValue(item, index);

			index = ValueId.ALPHA_CT_PT;
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = ProtocolHelpersCs.WriteSubscriptValue("α", "ct,pl").ToString();
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_NA_Alphactpl_92_1_1Name };
			item.DescriptionEquations = "(12.1)";
			SetItemValue(item, index);

			//----------------------------------------------------------------------------------------------
			index = ValueId.KP_12;
			// KP_12 follows the same layout with the plain name k and equation (12.4).
			item = GetNadValue(index);
			item.Present = true;
			item.CheckType = (int)CheckTypes.SHEAR;
			item.MemberType = (int)MemberType.ALL;
			item.CodeType = 7;
			item.Name = "k";
			item.ValueConverter = new object[] { new CoeffConverter() };
			item.SourceDescription = new String[] { Resources.CodeValuesDictionary_CoeffKpDesc };
			item.DescriptionEquations = "(12.4)";
			SetItemValue(item, index);
		}

		/// <summary>
		/// Gets valueId's relevant <see cref="ItemConcreteSetupEc2VM"/>.
		/// </summary>
		/// <param name="valueId">The ValueId enum.</param>
		/// <returns>Relevant <see cref="ItemConcreteSetupEc2VM"/>.</returns>
		private ItemConcreteSetupEc2VM GetNadValue(int valueId)
		{
			// Reads the setup value at the given index. The cast relies on Setup being a
			// ConcSetupEc2, which Initvalues checks before any chapter runs.
			SetupValueBaseEc value = (Setup as ConcSetupEc2).ValuesArray[valueId] as SetupValueBaseEc;
			// The annex helper is asked only when it exists and the value has NadValue data.
			// Because && short-circuits, the value is not read when there is no helper.
			// GetNadValueVM may still return null.
			ItemConcreteSetupEc2VMNad nadVal = nadVM != null && value.NadValue != null ? nadVM.GetNadValueVM(value) : null;
			if (nadVal != null)
				return nadVal;

			// Fallback when no annex item was produced: a plain item around the same setup value,
			// so every caller gets a non-null object to configure.
			return new ItemConcreteSetupEc2VM(value);
		}
		/// <summary>
		/// Used to set appropriate <see cref="ItemsConcreteSetupVM.SetValue"/> a <see cref="ItemConcreteSetupVM.SetItemDescriptionCode"/>.
		/// </summary>
		/// <param name="item">The ItemConcreteSetupVM.</param>
		/// <param name="id">The associated id.</param>
		private void SetItemValue(ItemConcreteSetupVM item, int id)
		{
			// Only Eurocode 2 items receive the description code; any other item type is stored
			// without it.
			ItemConcreteSetupEc2VM item2 = item as ItemConcreteSetupEc2VM;
			if (item2 != null)
			{
				// Hands this protocol's codeType to the item before it is stored.
				item2.SetItemDescriptionCode(codeType);
			}

			// Stores the item last, so every property the caller assigned is already in place.
			ItemsConcreteSetupVM.SetValue(item, id);
		}
	}
}
