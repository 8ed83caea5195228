/*
 * Builds report row view-models for the German national-annex values of the concrete setup, and
 * decides for each setup value how its numbers are converted and labelled. GetNadValueVM overrides
 * the base provider's method. It reads the Id of the setup value's NadValue, casts it to
 * SetupValue and switches on it. Most cases create an ItemConcreteSetupEc2VMNadGerman from the
 * setup value and its NadValue, then may fill ValueConverterNad, PrefixesNad and Present before
 * returning it. Converter and label arrays line up by index, one slot per displayed number, so
 * their order matters. Ids without a case return null.
 */
using System.Windows;
using GALVENO.Services.Setup;
using static GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Common.HtmlProtocol.VM;
using GALVENO.UI.Services.Helpers;
using CI.Common.UnitConverters;
using CI.Common.UnitConverters.Common;
using GALVENO.UI.Services.General;
using CI.Literals;
using PrideZa.Translation;

namespace GALVENO.UI.Services.CodeValuesPresenter {
    /// <summary>
    /// HtmlCodeValuesProvider_NAD. Provides itemVMs for Concrete setup validation report. Used for German values.
    /// </summary>
    internal class HtmlCodeValuesEc2VMNadGerman : HtmlCodeValuesEc2VMNad {
        /// <summary>
        /// Adds no fields of its own and passes the WPF resource dictionary unchanged to the base
        /// constructor.
        /// </summary>
        internal HtmlCodeValuesEc2VMNadGerman(ResourceDictionary resources)
            : base(resources) {
        }

        /// <summary>
        /// Each call builds a new item with new converter and label arrays, so no row shares those
        /// objects with another row or with an earlier call. Both setupValueBase and its NadValue
        /// are dereferenced before any case is chosen. A null for either therefore throws
        /// NullReferenceException instead of returning null. Cases that only construct the item
        /// leave converters, labels and Present at whatever the item class sets by default.
        /// </summary>
        internal override ItemConcreteSetupEc2VMNad GetNadValueVM(SetupValueBaseEc setupValueBase) {
            ItemConcreteSetupEc2VMNad itemVM;

            // A cast to an enum does not check that the number names a member. An Id outside the
            // enum therefore fails no check here; like a member with no case below, it reaches
            // default and yields null.
            switch ((SetupValue)setupValueBase.NadValue.Id) {
                // Single-coefficient rows such as this one get a one-element converter array and
                // no labels, so the row carries one number with no prefix. Many cases below repeat
                // this exact shape.
                case SetupValue.Epsud: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.EpsudEp0: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.SGEpsud2: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                // Two numbers share this row. Index 0 gets the persistent label and index 1 the
                // accidental label, both from the translation resources, and each number has its
                // own CoeffConverter at the same index. Adding a third label needs a third
                // converter, or the two arrays fall out of step.
                case SetupValue.Lamcoef: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter(), new CoeffConverter() };
                        itemVM.PrefixesNad = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_persistent, PrideZa.Translation.Resources.CodeValuesDictionary_accidental1 };
                        return itemVM;
                    }
                // Present is set through an object initializer and no converter is assigned.
                // SCotInitial just below sets Present as well as a CoeffConverter, so the two
                // cases differ only in that converter.
                case SetupValue.SCot: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue) { Present = true };
                    }
                case SetupValue.SCotInitial: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.Present = true;
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.LamcoefEd: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.LamcoefEdr: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.CoefTau: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.CoefN: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                // This case uses strain conversion instead of coefficient conversion. The label is
                // the subscripted epsilon-ud from ProtocolHelpersCs, turned into text with
                // ToString and followed by an equals sign. The number therefore reads as the
                // right-hand side of that equation.
                case SetupValue.Epsud5:
                {
                    itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    itemVM.ValueConverterNad = new object[] { new StrainConverter() };
                    itemVM.PrefixesNad = new string[]{ProtocolHelpersCs.WriteSubscriptValue("ε", "ud").ToString() + "="};
                    return itemVM;
                }
                // Uses the same strain conversion as Epsud5, but the single label spells
                // epsilon-ud equals epsilon-p0 plus, so the number reads as the amount added to
                // epsilon-p0. The label is a single array element even though it is built from
                // several pieces, which matches the one converter.
                case SetupValue.EpsudEp0JointRCS: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new StrainConverter() };
                        itemVM.PrefixesNad = new string[]
                        {
                            ProtocolHelpersCs.WriteSubscriptValue("ε",  "ud") +
                            "=" + ProtocolHelpersCs.WriteSubscriptValue("ε", "p0") + "+"
                        };
                        return itemVM;
                    }
                case SetupValue.DaCot: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.DaCotIni: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                // Only the item is built: no converter, no label and no Present flag, so this row
                // relies on the item class defaults alone. Many similar cases that follow behave
                // the same way.
                case SetupValue.Rapidloading: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                // Six numbers sit in one row, each with a CoeffConverter. The labels, in order,
                // are shear, torsion and four joint surfaces: very smooth, smooth, rough and
                // indented. Reordering one array without the other would pair a number with the
                // wrong label.
                case SetupValue.ShearEdge: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
						itemVM.ValueConverterNad = new object[] { new CoeffConverter(), new CoeffConverter(), new CoeffConverter(), new CoeffConverter(), new CoeffConverter(), new CoeffConverter() };
						itemVM.PrefixesNad = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_shear, PrideZa.Translation.Resources.CodeValuesDictionary_torsion, PrideZa.Translation.Resources.CodeValuesDictionary_verysmoothjoint, PrideZa.Translation.Resources.CodeValuesDictionary_smoothjoint, PrideZa.Translation.Resources.CodeValuesDictionary_roughjoint, PrideZa.Translation.Resources.CodeValuesDictionary_indentedjoint };
						return itemVM;
					}
                case SetupValue.OnePlusCoefNu_Tau:{
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                }
                case SetupValue.VG6314: {
                    return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                }
                case SetupValue.VG6315:{
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                // Present is set with no converter or label, the same shape used for SCot, KK and
                // SDIA.
                case SetupValue.REINFINFOFACTOR: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue) { Present = true };
                    }
                // Sets both Present and a single CoeffConverter, the same combination as
                // SCotInitial.
                case SetupValue.AcomRatio: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.Present = true;
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.PshiftCoef:
                    {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.MPSI:
                    {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.KK:
                {
                    return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue){Present = true};
                }
                case SetupValue.SDIA:
                {
                    return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue){Present = true};
                }
                // The four response-type values here, like the tolerance values further down, are
                // plain rows with no converter or label.
                case SetupValue.SGRespTypeA: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.SGRespTypeB: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.SGRespTypeD: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.SGRespTypeE: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.RETEWABONI: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.RETEWABONII: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.RETEWABOAI: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.RETEWABOBI: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.TSGKTH: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.VG6812: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.AREAAST: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.AREAAST2: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.SDAREPICKTOLERANCE: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.T8_1VII:
                {
                    return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                }
                case SetupValue.MINSURFTENSION: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.SGTLCFAIL: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.SGTLCWARN: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.SELTOLERANCE: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.GEOLTOLERANCE: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.DEFORMTOLERANCE: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.FORCETOLERANCE: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.FORCEBALANCETOLERANCE: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.TELI20: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        // Row labels and converters go together by index, so both arrays must keep
                        // the same length and order. Slot 0 has an empty label and a null
                        // converter, so that slot gets no unit conversion. Rows 2 and 3 split on a
                        // bar diameter of 16 mm. The "&lt;" and "&gt;" are HTML entities because
                        // the label is written into an HTML report.
                        itemVM.PrefixesNad = new string[] {"", 
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_K1MultipleName
                    ,
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_K2IncrementName + ProtocolHelpersCs.WriteSubscriptValue("d", "g").ToString() + "&lt;= 16mm"
                    ,
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_K2IncrementName + ProtocolHelpersCs.WriteSubscriptValue("d", "g").ToString() + "&gt; 16mm"};
                        // Has four slots to match the four labels. Index 0 stays unconverted,
                        // index 1 uses CoeffConverter, and the two diameter-dependent rows at
                        // indexes 2 and 3 both use PLConverter.
                        itemVM.ValueConverterNad = new object[]{ null,new CoeffConverter(), new PLConverter(), new PLConverter()};
                        return itemVM;
                    }
                // As in TELI20, slot 0 is empty with a null converter, and the two real rows split
                // on bar diameter, here at 20 mm. The boundary falls on the other side than in
                // TELI20. A 20 mm bar comes under the second label because the first says less
                // than 20 mm, whereas in TELI20 a 16 mm bar comes under the first label.
                case SetupValue.TSGPARAM11: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.PrefixesNad = new string[] {"", 
                                                               ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString() + "&lt; 20mm"
                    ,
                                                               ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString() + "&gt;= 20mm"};
                        itemVM.ValueConverterNad = new object[]{ null,new CoeffConverter(), new CoeffConverter()};
                        return itemVM;
                    }
                // Uses a two-slot layout without labels: index 0 gets no conversion and index 1
                // goes through ReinfRatioConverter. STEELSTRESSTHR and SINGLEBARRATIOTHR below use
                // the same layout.
                case SetupValue.TACC2NA62: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { null, new ReinfRatioConverter() };
                        return itemVM;
                    }
                case SetupValue.UIMaxGraphWarnWidth: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { null, new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.RetewabMinRebar: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.RetewabTransverseRebar: {
                        itemVM = new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue);
                        itemVM.PrefixesNad = new string[] { "", "(1+cotg α) h " };
                        itemVM.ValueConverterNad = new object[] { null, new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.RetewabSpaceCtc: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                // Two height-dependent rows follow the empty slot 0, one for h of at least 250 mm
                // and one for h of at most 150 mm. Both are converted by PLConverter at the
                // matching index.
                case SetupValue.STIRRUPSOPT_VALUES: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.PrefixesNad = new string[] 
                        {
                            "", "h &gt;= 250mm"
                        ,"h &lt;= 150mm"
                        };
                        itemVM.ValueConverterNad = new object[] { null, new PLConverter(), new PLConverter() };
                        return itemVM;
                    }
                case SetupValue.STIRRUPSON_VALUES: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { null, new PLConverter()};
                        return itemVM;
                    }
                case SetupValue.RetewabSpaceCtcSur: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.VEDADD_VALUES: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        // There are three shear-force ranges bounded at 0.3 and 0.6 of VRd,max,
                        // each with its own coefficient row after the empty slot 0. The "&lt;" and
                        // "&gt;" keep the report's HTML valid.
                        itemVM.PrefixesNad = new string[] { "", 
                                                               "VEd ≤ 0,3 VRd,max"
                    ,
                                                                 "0,3 VRd,max &lt; VEd ≤ 0,6 VRd,max"
                    ,
                                                                 "VEd &gt; 0,6 VRd,max"};
                        // Holds one CoeffConverter per shear-force range, so the array length of
                        // four matches the four labels.
                        itemVM.ValueConverterNad = new object[] { null, new CoeffConverter(), new CoeffConverter(), new CoeffConverter() };
                        return itemVM;
                    }
                // The label h followed by an asterisk presents the number at index 1 as a multiple
                // of h, and that number goes through CoeffConverter.
                case SetupValue.GEOL_FROM_ANCHOR_VALUES: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.PrefixesNad = new string[] { "", "h *"};
                        itemVM.ValueConverterNad = new object[] { null , new CoeffConverter() };
                        return itemVM;
                    }
                // Uses a two-slot layout with PLConverter at index 1 and no labels.
                // MAXANCHORPLATETHICK, GEOML3WARN, ID_A and MODELIMPERFELEMLENGTH below repeat it.
                case SetupValue.CBP_MAXEXT:{
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { null, new PLConverter()};
                        return itemVM;
                }
                case SetupValue.MINGAPRELDIAM: {
                    return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                }
                case SetupValue.STEELSTRESSTHR: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { null, new ReinfRatioConverter() };
                        return itemVM;
                    }
                case SetupValue.MINGAPRELDIAM_SMOOTH: {
                    return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                }
                case SetupValue.MODELIMPERFMAXDISP: {
                        itemVM = new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { null, new PLConverter() };
                        return itemVM;
                    }
                // Two labelled numbers follow the empty slot: a distance converted by PLConverter
                // and a factor converted by CoeffConverter. NINFACT_VALUES below builds the
                // identical pair of arrays.
                case SetupValue.SPARE: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.PrefixesNad = new string[] { "",
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName
                    ,
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_FactorName};
                        itemVM.ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter()};
                        return itemVM;
                    }
                case SetupValue.RENRMODALPHAT: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.NINFACT_VALUES: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.PrefixesNad = new string[] { "",
                            PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName
                    ,
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_FactorName};
                        itemVM.ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter()};
                        return itemVM;
                    }
                // Holds a single ratio-labelled number at index 1 after the empty slot 0,
                // converted as a coefficient.
                case SetupValue.SSU_SISLMOD5MAXDIST:{
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.PrefixesNad = new string[] { "",
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_RatioName};
                        itemVM.ValueConverterNad = new object[] { null, new CoeffConverter()};
                        return itemVM;
                }
                case SetupValue.MAXANCHORPLATETHICK: {
                    itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    itemVM.ValueConverterNad = new object[] { null, new PLConverter() };
                    return itemVM;
                }
                // A ratio at index 1 goes through ReinfRatioConverter and an area at index 2
                // through PLLConverter, each behind its own translated label.
                case SetupValue.FOOTINGMAXPLATETHICK: {
                    itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    itemVM.PrefixesNad = new string[] { "",
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_RatioName
                    ,
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_AreaName };
                    itemVM.ValueConverterNad = new object[] { null, new ReinfRatioConverter(), new PLLConverter() };
                    return itemVM;
                }
                // This one-element converter array puts its converter at index 0, unlike the
                // null-first layout of the cases just above, which start real numbers at index 1.
                // A new value should copy the layout of a case whose slots it matches.
                case SetupValue.MINGAPRELDIAM_PLATE: {
                    itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                    return itemVM;
                }
                case SetupValue.MINGAPRELDIAM_PLATENOTMW: {
                    itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                    return itemVM;
                }
                case SetupValue.MAXGAPRELDIAM: {
                    itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                    return itemVM;
                }
                case SetupValue.MAXGAPRELDIAM_SMOOTH: {
                    itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                    return itemVM;
                }
                case SetupValue.MAXGAPRELDIAM_PLATE: {
                    itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                    return itemVM;
                }
                case SetupValue.MAXGAPRELDIAM_PLATENOTMW: {
                    itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                    return itemVM;
                }
                case SetupValue.AIRPOCK: {
                    itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                    return itemVM;
                }
                case SetupValue.TCABONII: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.TCABONIII: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.GUM6811: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.T7_1V: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.T7_1VII: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.REBARSTRAINACTIVATE: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.REBARSTRAINMINAREA: {
                        return new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                    }
                case SetupValue.SINGLEBARRATIOTHR: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { null, new ReinfRatioConverter() };
                        return itemVM;
                    }
                case SetupValue.GEOML3WARN: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { null, new PLConverter() };
                        return itemVM;
                    }
                case SetupValue.ID_A: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { null, new PLConverter() };
                        return itemVM;
                    }
                case SetupValue.MODELIMPERFELEMLENGTH: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { null, new PLConverter() };
                        return itemVM;
                    }
                // Uses the same ratio and area labels and the same ReinfRatioConverter and
                // PLLConverter pair as FOOTINGMAXPLATETHICK.
                case SetupValue.REBARSTRAINMINCOVER: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.PrefixesNad = new string[] { "",
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_RatioName
                    ,
                                                               PrideZa.Translation.Resources.CodeValuesDictionary_AreaName};
                        itemVM.ValueConverterNad = new object[] { null, new ReinfRatioConverter(), new PLLConverter()};
                        return itemVM;
                    }
                case SetupValue.C15_25a: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.GUM3062: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                case SetupValue.RETEMPC: {
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                    }
                // The last of the single-coefficient rows, built the same way as Epsud at the top
                // of the switch.
                case SetupValue.Alcc:{
                        itemVM = new ItemConcreteSetupEc2VMNadGerman(setupValueBase, setupValueBase.NadValue);
                        itemVM.ValueConverterNad = new object[] { new CoeffConverter() };
                        return itemVM;
                }
                case SetupValue.SDNSFACTORA: {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);
                    }
                // Any value without a case, including an Id that names no enum member, returns
                // null. No default row is built and nothing is thrown.
                default: {
                        return null;
                    }
            }
        } //end method

    } //end class
} //end namespace using
