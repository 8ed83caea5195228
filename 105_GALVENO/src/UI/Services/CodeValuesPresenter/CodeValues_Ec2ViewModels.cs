/*
 * Maps national annex setting values for a Eurocode concrete setup to item view models, with one
 * factory class per annex deriving from a shared abstract base. Each annex class overrides
 * GetNadValueVM, which switches on setupValueBase.NadValue.Id and builds a view model from
 * setupValueBase and its NadValue, optionally filling PrefixesNad with label strings and
 * ValueConverterNad with new converter instances. Where a case sets both arrays they have equal
 * length, so the prefix and converter at one index describe the same sub-value. An Id without a
 * case yields null, which callers have to handle. The base class only keeps the ResourceDictionary
 * passed to its constructor and exposes it read-only to subclasses.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Setup;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using Prism.Mvvm;
using System.Windows;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// Abstraxt class for converting National Annex for Eurocode to specific viewmodel
    /// </summary>
    internal abstract class HtmlCodeValuesEc2VMNad
    {
        /// <summary>
        /// Set once by the constructor and never reassigned in this class, so the dictionary an
        /// instance receives stays the one Resources returns for its whole lifetime.
        /// </summary>
        private ResourceDictionary resources;
        /// <summary>
        /// Returns specific viewmodel based on factory method
        /// </summary>
        internal abstract ItemConcreteSetupEc2VMNad GetNadValueVM(SetupValueBaseEc setupValueBase);

        /// <summary>
        /// Reachable only from derived classes through base(resources), since the class is
        /// abstract; all five annex classes here forward their argument unchanged.
        /// </summary>
        internal HtmlCodeValuesEc2VMNad(ResourceDictionary resources)
        {
            // The reference is stored as given without a null check, so a null argument is kept
            // and later returned by Resources.
            this.resources = resources;
        }

        /// <summary>
        /// Getter only and protected, so annex subclasses can read the dictionary but neither they
        /// nor outside code can replace it after construction.
        /// </summary>
        protected ResourceDictionary Resources
        {
            get { return resources; }
        }
    }

    /// <summary>
    /// class for converting Autrian National Annex for Eurocode to specific viewmodel
    /// </summary>
    internal class HtmlCodeValuesEc2VMNadAustrian : HtmlCodeValuesEc2VMNad
    {
        /// <summary>
        /// Adds no state of its own; the resources argument goes straight to the base constructor.
        /// </summary>
        internal HtmlCodeValuesEc2VMNadAustrian(ResourceDictionary resources)
            : base(resources)
        {
        }

        /// <summary>
        /// Requires setupValueBase and its NadValue to be non-null, because NadValue.Id is read
        /// before any case is chosen and a null would throw NullReferenceException. Every matched
        /// case passes the same pair (setupValueBase, setupValueBase.NadValue) to the view model
        /// constructor. Cases differ only in the view model type used for Id 219, the PrefixesNad
        /// and ValueConverterNad arrays they assign, or whether they set Present. Unmatched Ids
        /// fall out of the switch and return null.
        /// </summary>
        internal override ItemConcreteSetupEc2VMNad GetNadValueVM(SetupValueBaseEc setupValueBase)
        {
            // Case labels are integer constants, so a given Id can appear only once per switch;
            // adding an Id that already has a case is a compile error rather than a silent
            // override, and the order of the cases has no effect on which one runs.
            switch (setupValueBase.NadValue.Id)
            {
                // Ids 62 to 65, 100, 101, 16 and 17 share one shape: no prefixes and a one-element
                // converter array holding a CoeffConverter, so the value has a single slot
                // converted as a coefficient.
                case (62):
                    {
                        // The object initializer runs after the constructor, so these assignments
                        // replace whatever PrefixesNad and ValueConverterNad values the
                        // constructor left; each call creates new converter objects, so no two
                        // view models share a converter instance.
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (63):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (64):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (65):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (100):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (101):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (16):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (17):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                // Same one-slot shape as the coefficient cases above, but the slot is converted
                // with AngleConverter instead.
                case (26):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new AngleConverter() }
                        };
                    }
                // Five slots, the longest arrays in this class. Index 0 has an empty prefix and a
                // null converter; indexes 1 to 4 follow the order distance, K1 multiple, increment
                // for one layer, increment for more layers.
                case (36):
                    {
                        // Worked pairing: slot 2 takes the prefix
                        // CodeValuesDictionary_K1MultipleName and the converter CoeffConverter,
                        // while slots 1, 3 and 4 take PLConverter. Dropping or inserting an entry
                        // in only one of the two arrays would shift every later slot onto the
                        // wrong label or converter.
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_K1MultipleName, PrideZa.Translation.Resources.CodeValuesDictionary_IncrementOneLayerName, PrideZa.Translation.Resources.CodeValuesDictionary_IncrementMoreLayersName },
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter(), new PLConverter(), new PLConverter() }
                        };
                    }
                // Two converter slots with no prefixes assigned; slot 0 is null and slot 1 is a
                // CoeffConverter, matching the leading null used in the multi-slot cases.
                case (38):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { null, new CoeffConverter() }
                        };
                    }



                // Slot 1 is the factor with CoeffConverter and slot 2 the distance with
                // PLConverter, the reverse of Ids 41, 89, 90 and 46 below, which put the distance
                // first; both arrays must keep the same order when either is edited.
                case (40):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName },
                            ValueConverterNad = new object[] { null, new CoeffConverter(), new PLConverter() }
                        };
                    }
                // The second prefix is a literal string rather than a translation resource, so it
                // reads the same whatever language the translation resources supply.
                case 178:
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, "(1+cotg α) d "},
                            ValueConverterNad = new object[] { null, new CoeffConverter() }
                        };
                    }
                // Distance in slot 1 with PLConverter, factor in slot 2 with CoeffConverter; Ids
                // 89, 90 and 46 below use exactly the same arrays.
                case (41):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName },
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() }
                        };
                    }
                case 89:
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName },
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() }
                        };
                    }
                case 90:
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName },
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() }
                        };
                    }
                // Same two-slot converter layout as Id 38: a null at slot 0, CoeffConverter at
                // slot 1, and no prefixes.
                case 179:
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { null, new CoeffConverter() }
                        };
                    }
                // Both non-empty slots use PLConverter; the first label is a literal condition
                // string that is not translated, the second comes from
                // CodeValuesDictionary_OtherCases.
                case (44):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, "Min(b,h)>=200mm", PrideZa.Translation.Resources.CodeValuesDictionary_OtherCases },
                            ValueConverterNad = new object[] { null, new PLConverter(), new PLConverter() }
                        };
                    }
                // Slot 1 pairs the ratio label with ReinfRatioConverter and slot 2 pairs the
                // factor label with CoeffConverter.
                case (42):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_RatioName, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName },
                            ValueConverterNad = new object[] { null, new ReinfRatioConverter(), new CoeffConverter() }
                        };
                    }
                // Only the converter array is set, with ReinfRatioConverter in slot 1; PrefixesNad
                // keeps whatever value the view model constructor gave it.
                case (43):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue) { ValueConverterNad = new object[] { null, new ReinfRatioConverter() } };
                    }
                case (46):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName },
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() }
                        };
                    }
                // No initializer, so both arrays keep the values set by the view model
                // constructor.
                case (45):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue);
                    }
                // Two converter slots, null then PLConverter, with no prefixes.
                case 182:
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { null, new PLConverter() }
                        };
                    }


                // The trailing comma after the last initializer assignment is allowed by C# and
                // has no effect.
                case (82):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_RatioName },
                            ValueConverterNad = new object[] { null, new ReinfRatioConverter() },
                        };
                    }

                // Set through a local variable after construction; an object initializer would
                // give the same result. Id 171 is the only Id in this class whose view model gets
                // Present set to true.
                case (171):
                    {
                        ItemConcreteSetupEc2VMNadAustrian VM = new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue);
                        VM.Present = true;
                        return VM;
                    }
                // Plain view model with no arrays and no Present assignment, like Id 45.
                case (31):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue);
                    }
                // Ids 114 to 116 repeat the single CoeffConverter slot used by Ids 62 to 65.
                case (114):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (115):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (116):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                // Unlike the other multi-slot cases here, slot 0 is not an empty placeholder: both
                // slots carry a label, from CodeValuesDictionary_UpTo50 and
                // CodeValuesDictionary_Over50, and each has its own CoeffConverter.
                case (23):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_UpTo50, PrideZa.Translation.Resources.CodeValuesDictionary_Over50 },
                            ValueConverterNad = new object[] { new CoeffConverter(), new CoeffConverter() }
                        };
                    }
                // Stacked case labels share one body, so Ids 127, 128, 168 and 169 all get a plain
                // view model with no arrays set.
                case (127):
                case (128):
                case (168):
                case (169):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue);
                    }

                // A second stacked group with the same body as the one above; merging the two
                // groups would not change the result.
                case (10):
                case (73):
                case (176):
                    {
                        return new ItemConcreteSetupEc2VMNadAustrian(setupValueBase, setupValueBase.NadValue);
                    }
                // For this Id the factory builds ItemConcreteSetupEc2VMNadCzech rather than the
                // Austrian view model type; all five annex classes here handle 219 the same way.
                case (219):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);
                    }

            }

            // Reached for any Id without a case, so the caller receives null rather than a view
            // model or an exception.
            return null;
        }
    }

    /// <summary>
    /// class for converting Belgian National Annex for Eurocode to specific viewmodel
    /// </summary>
    internal class HtmlCodeValuesEc2VMNadBelgium : HtmlCodeValuesEc2VMNad
    {
        /// <summary>
        /// Passes the dictionary to the base and stores nothing else.
        /// </summary>
        internal HtmlCodeValuesEc2VMNadBelgium(ResourceDictionary resources)
            : base(resources)
        {
        }

        /// <summary>
        /// Same contract as the Austrian factory: setupValueBase and NadValue must be non-null,
        /// matched Ids other than 219 produce ItemConcreteSetupEc2VMNadBelgium, and any other Id
        /// produces null.
        /// </summary>
        internal override ItemConcreteSetupEc2VMNad GetNadValueVM(SetupValueBaseEc setupValueBase)
        {
            switch (setupValueBase.NadValue.Id)
            {
                // Ids 5, 19, 11, 62 to 65, 28 and 29 each get one CoeffConverter slot and no
                // prefixes.
                case (5):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }

                case (19):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (11):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (62):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case 63:
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (64):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (65):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (28):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (29):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                // Id 26 is the single-slot angle case, as in the Austrian class.
                case (26):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new AngleConverter() }
                        };
                    }
                // Two converter slots, null and CoeffConverter, without prefixes.
                case (38):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { null, new CoeffConverter() }
                        };
                    }
                // Ids 89, 90 and 46 share the distance-then-factor layout: slot 1 is the distance
                // with PLConverter, slot 2 the factor with CoeffConverter.
                case 89:
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName },
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() }
                        };
                    }
                case 90:
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName },
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() }
                        };
                    }
                // Differs from the Austrian case for the same Id: only two converter slots, null
                // then PLConverter, and no prefixes, so no condition labels are attached here.
                case (44):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { null, new PLConverter() }
                        };
                    }
                case (46):
                    {
                        return new ItemConcreteSetupEc2VMNadBelgium(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName },
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() }
                        };
                    }
                // Built as ItemConcreteSetupEc2VMNadCzech, matching how the other annex classes
                // treat this Id.
                case (219):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);
                    }
            }

            // Any Id without a case returns null here, including Ids such as 36 or 40 that the
            // Austrian class does handle.
            return null;
        }
    }

    /// <summary>
    /// class for converting British National Annex for Eurocode to specific viewmodel
    /// </summary>
    internal class HtmlCodeValuesEc2VMNadBritish : HtmlCodeValuesEc2VMNad
    {
        /// <summary>
        /// Forwards the dictionary to the base constructor only.
        /// </summary>
        internal HtmlCodeValuesEc2VMNadBritish(ResourceDictionary resources)
            : base(resources)
        {
        }

        /// <summary>
        /// Handles a single Id; for any other value of NadValue.Id the method returns null, so this
        /// annex yields a view model for Id 219 alone.
        /// </summary>
        internal override ItemConcreteSetupEc2VMNad GetNadValueVM(SetupValueBaseEc setupValueBase)
        {
            switch (setupValueBase.NadValue.Id)
            {
                // The only case here builds ItemConcreteSetupEc2VMNadCzech with no arrays and no
                // Present assignment.
                case (219):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);
                    }
            }

            // Reached for every Id except 219.
            return null;
        }
    }

    /// <summary>
    /// class for converting Czech National Annex for Eurocode to specific viewmodel
    /// </summary>
    internal class HtmlCodeValuesEc2VMNadCzech : HtmlCodeValuesEc2VMNad
    {
        /// <summary>
        /// Forwards the dictionary to the base constructor only.
        /// </summary>
        internal HtmlCodeValuesEc2VMNadCzech(ResourceDictionary resources)
            : base(resources)
        {
        }

        /// <summary>
        /// Every matched case builds ItemConcreteSetupEc2VMNadCzech, so Id 219 uses the same type
        /// as the rest of this class; unmatched Ids return null.
        /// </summary>
        internal override ItemConcreteSetupEc2VMNad GetNadValueVM(SetupValueBaseEc setupValueBase)
        {
            switch (setupValueBase.NadValue.Id)
            {
                // Four slots rather than the Austrian five: after the empty slot 0 come distance
                // with PLConverter, K1 multiple with CoeffConverter, and K2 increment with
                // PLConverter.
                case (36):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter(), new PLConverter() },
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_K1MultipleName, PrideZa.Translation.Resources.CodeValuesDictionary_K2IncrementName }
                        };
                    }
                // Same layout as the Austrian case for this Id, but the last label is read from
                // CodeValuesDictionary_OtherCasesName, a different resource entry.
                case (44):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { null, new PLConverter(), new PLConverter() },
                            PrefixesNad = new string[] { string.Empty, "Min(b,h)>=200mm", PrideZa.Translation.Resources.CodeValuesDictionary_OtherCasesName }
                        };
                    }
                // Ids 46 and 89 use the distance-then-factor layout, with PLConverter in slot 1
                // and CoeffConverter in slot 2.
                case (46):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() },
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName }
                        };
                    }
                case (89):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter() },
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName }
                        };
                    }
                // Factor first and distance second, the reverse of Ids 46 and 89, with each
                // converter kept at the same index as its label.
                case (40):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { null, new CoeffConverter(), new PLConverter() },
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName }
                        };
                    }
                // Ids 21 and 22 each have one coefficient slot and no prefixes.
                case (21):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (22):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                // Plain view model with no arrays assigned.
                case (73):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);
                    }
                // The only Id in this class that sets Present to true before returning.
                case (206):
                    {
                        ItemConcreteSetupEc2VMNadCzech VM = new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);
                        VM.Present = true;
                        return VM;
                    }
                // Handled like Id 73, with a plain ItemConcreteSetupEc2VMNadCzech.
                case (219):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);
                    }
            }

            // Reached for any Id without a case above.
            return null;
        }
    }

    /// <summary>
    /// class for converting Dutch National Annex for Eurocode to specific viewmodel
    /// </summary>
    internal class HtmlCodeValuesEc2VMNadDutch : HtmlCodeValuesEc2VMNad
    {
        /// <summary>
        /// Forwards the dictionary to the base constructor only.
        /// </summary>
        internal HtmlCodeValuesEc2VMNadDutch(ResourceDictionary resources)
            : base(resources)
        {
        }

        /// <summary>
        /// Builds ItemConcreteSetupEc2VMNadDutch for matched Ids except 219, which gets the Czech
        /// type as in the other annex classes; unmatched Ids return null. No case in this class
        /// sets Present.
        /// </summary>
        internal override ItemConcreteSetupEc2VMNad GetNadValueVM(SetupValueBaseEc setupValueBase)
        {
            switch (setupValueBase.NadValue.Id)
            {
                // Ids 3, 4 and 126 have two labelled slots with no empty placeholder: slot 0 for
                // persistent and transient situations and slot 1 for accidental situations, each
                // with its own CoeffConverter.
                case (3):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_PersistentAndTransientSituationName, PrideZa.Translation.Resources.CodeValuesDictionary_AccidentalSituation },
                            ValueConverterNad = new object[] { new CoeffConverter(), new CoeffConverter() }
                        };
                    }
                case (4):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_PersistentAndTransientSituationName, PrideZa.Translation.Resources.CodeValuesDictionary_AccidentalSituation },
                            ValueConverterNad = new object[] { new CoeffConverter(), new CoeffConverter() }
                        };
                    }

                // Ids 5, 6, 55, 98, 99, 62 to 65, 13 to 17 and, further down, 28 each have one
                // CoeffConverter slot and no prefixes.
                case (5):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (126):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { PrideZa.Translation.Resources.CodeValuesDictionary_PersistentAndTransientSituationName, PrideZa.Translation.Resources.CodeValuesDictionary_AccidentalSituation },
                            ValueConverterNad = new object[] { new CoeffConverter(), new CoeffConverter() }
                        };
                    }
                case (6):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (55):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (98):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (99):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (62):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case 63:
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (64):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (65):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (13):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (14):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (15):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (16):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                case (17):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                // Ids 10 and 73 get plain view models with no arrays set.
                case 10:
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue);
                    }
                case (73):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue);
                    }
                case (28):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            ValueConverterNad = new object[] { new CoeffConverter() }
                        };
                    }
                // Ids 79 and 82 share the same two-slot ratio layout: an empty slot 0, then the
                // ratio label with ReinfRatioConverter in slot 1.
                case (79):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_RatioName },
                            ValueConverterNad = new object[] { null, new ReinfRatioConverter() }
                        };
                    }
                case (82):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_RatioName },
                            ValueConverterNad = new object[] { null, new ReinfRatioConverter() },
                        };
                    }
                // Four slots like the Czech case for this Id: after the empty slot 0 come distance
                // with PLConverter, K1 multiple with CoeffConverter and K2 increment with
                // PLConverter.
                case (36):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName, PrideZa.Translation.Resources.CodeValuesDictionary_K1MultipleName, PrideZa.Translation.Resources.CodeValuesDictionary_K2IncrementName },
                            ValueConverterNad = new object[] { null, new PLConverter(), new CoeffConverter(), new PLConverter() }
                        };
                    }
                // Slots 1 and 2 are labelled by two diameter bands built from a subscripted
                // symbol, and both use CoeffConverter.
                case (103):
                    {
                        // The comparison signs are written as the HTML entities &lt; and &gt;, so
                        // the labels show as less-than-or-equal and greater-than when the text is
                        // rendered as HTML; a raw less-than sign here would be read as the start
                        // of a tag. The subscript helper's result is turned into a string with
                        // ToString before concatenation.
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString() + "&lt;= 16mm", ProtocolHelpersCs.WriteSubscriptValue("Φ", "s").ToString() + "&gt; 16mm" },
                            ValueConverterNad = new object[] { null, new CoeffConverter(), new CoeffConverter() }
                        };
                    }
                // Factor then distance, the same order as the Austrian and Czech cases for Id 40.
                case (40):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue)
                        {
                            PrefixesNad = new string[] { string.Empty, PrideZa.Translation.Resources.CodeValuesDictionary_FactorName, PrideZa.Translation.Resources.CodeValuesDictionary_DistanceName },
                            ValueConverterNad = new object[] { null, new CoeffConverter(), new PLConverter() }
                        };
                    }

                // Two stacked groups, 127 with 168 and 128 with 169, run identical bodies, so all
                // four Ids get a plain view model.
                case (127):
                case (168):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue);
                    }
                case (128):
                case (169):
                    {
                        return new ItemConcreteSetupEc2VMNadDutch(setupValueBase, setupValueBase.NadValue);
                    }
                // The Czech view model type is used for this Id by all five annex classes here.
                case (219):
                    {
                        return new ItemConcreteSetupEc2VMNadCzech(setupValueBase, setupValueBase.NadValue);
                    }
            }

            // Reached for any Id without a case above.
            return null;
        }
    }

}
