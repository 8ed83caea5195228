/*
 * Turns one setup value into display strings for a row: clause, name, prefix, value and
 * description. Value hands off to the abstract members that subclasses implement, choosing the
 * table-in-table text when the subclass reports one. The shared helpers GetNumberOfValues and
 * GetValue unpack the known multi-value setup types by position. ValueToString then formats each
 * part: a Template wins, booleans become on/off text, strings pass through, and other values go
 * through the converter at the same index plus a postfix. Multi-part texts are joined with
 * ProtocolHelpersCs.NewLine.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Threading;

using GALVENO.Services.Setup;
using GALVENO.Services.Concrete;
using GALVENO.UI.Common.Converters;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

using PrideZa.Translation;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// Item viewmodel for one Setup.
    /// </summary>
    /// <remarks>This is base class for other VM.</remarks>
    /// <remarks>Implementation should be optimalized for memory and speed. (as this vm is watched in cs setups).</remarks>
    public abstract class ItemConcreteSetupVM
    {
        /// <summary>
        /// Source setup, set once in the constructor; its Clause feeds Clause and its Id feeds
        /// GetSetupIndex.
        /// </summary>
        private SetupValueBase setupValueBase;
        /// <summary>
        /// Per-instance dictionary, reachable by subclasses through Resources.
        /// </summary>
        private ResourceDictionary resources;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="setupValueBase">Setup.</param>
        public ItemConcreteSetupVM(SetupValueBase setupValueBase)
        {
            this.setupValueBase = setupValueBase;

            // Each item builds its own dictionary and merges the presenter XAML into it by pack
            // URI; setting Source loads that XAML, so this cost is paid per constructed item.
            this.resources = new ResourceDictionary();
            this.resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/CodeValuesPresenter/CodeValuesDictionary.xaml") });
        }

        /// <summary>
        /// Setup.
        /// </summary>
        public SetupValueBase SetupValueBase => setupValueBase;

        /// <summary>
        /// Resources dictionary for one item.
        /// </summary>
        protected ResourceDictionary Resources => resources;

        /// <summary>
        /// Display Setup Clause.
        /// </summary>
        public string Clause
        {
            get
            {
                // The raw clause may be null or empty. For example, clause "A" with
                // DescriptionCode "B" gives "A", NewLine, "B"; an empty clause gives just "B"; an
                // empty DescriptionCode returns the clause unchanged.
                string clauseStr = setupValueBase.Clause;
                if (!String.IsNullOrEmpty(DescriptionCode))
                {
                    clauseStr = String.IsNullOrEmpty(clauseStr) ? DescriptionCode : clauseStr + ProtocolHelpersCs.NewLine + DescriptionCode;
                }

                return clauseStr;
            }
        }

        /// <summary>
        /// Display Setup Value.
        /// </summary>
        public string Value
        {
            get
            {
                // The table-in-table check takes precedence, so GetBaseValue is used only when the
                // subclass reports a plain value.
                if (IsItemTableInTable())
                {
                    return GetTableInTable();
                }

                return GetBaseValue();
            }
        }

        /// <summary>
        /// Display Setup Name.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Display Prefix.
        /// </summary>
        public string Prefix
        {
            get
            {
                string prefixStr = string.Empty;

                // GetPrefixes is virtual, so a subclass can supply prefixes other than the
                // Prefixes property; a null result yields an empty string.
                string[] prefixes = this.GetPrefixes();
                if (prefixes != null)
                {
                    for (int cnt = 0; cnt < prefixes.Length; cnt++)
                    {
                        // While the accumulated text is still empty, the next entry replaces it
                        // instead of being appended. Leading empty entries are therefore dropped:
                        // ["", "a", "b"] gives "a", NewLine, "b". An empty entry after a non-empty
                        // one still adds a blank line.
                        prefixStr = String.IsNullOrEmpty(prefixStr) ? prefixes[cnt] : prefixStr + ProtocolHelpersCs.NewLine + prefixes[cnt];
                    }
                }

                return prefixStr;
            }
        }

        /// <summary>
        /// Display Description.
        /// </summary>
        public string Description
        {
            get
            {
                string descriptionStr = string.Empty;

                // The same join rule as Prefix, applied to the description lines.
                if (SourceDescription != null)
                {
                    for (int cnt = 0; cnt < this.SourceDescription.Length; cnt++)
                    {
                        descriptionStr = String.IsNullOrEmpty(descriptionStr) ? SourceDescription[cnt] : descriptionStr + ProtocolHelpersCs.NewLine + SourceDescription[cnt];
                    }
                }

                // Equations are appended on the last line, not a new one. For example, description
                // "D" with equations "E" gives "D - " followed by the translated short label, ": "
                // and "E"; with no description, only the label part is returned.
                if (!String.IsNullOrEmpty(DescriptionEquations))
                {
                    string equationsStr = string.Format("{0}: {1}", PrideZa.Translation.Resources.CodeValuesDictionary_EquationsShort, DescriptionEquations);
                    descriptionStr = String.IsNullOrEmpty(descriptionStr) ? equationsStr : descriptionStr + " - " + equationsStr;
                }

                return descriptionStr;
            }
        }

        /// <summary>
        /// Present column.
        /// </summary>
        public bool Present
        {
            get;
            set;
        }

        /// <summary>
        /// Prefixes.
        /// </summary>
        public string[] Prefixes
        {
            get;
            set;
        }

        /// <summary>
        /// Postfixes.
        /// </summary>
        public string[] Postfixes
        {
            get;
            set;
        }

        /// <summary>
        /// Json Protocol special. Display prefix and value in the same cell.
        /// </summary>
        public bool JoinEmptyPrefixToValue
        {
            get;
            set;
        }

        /// <summary>
        /// Value converted by specific template
        /// </summary>
        public ItemConcreteSetupTemplate Template
        {
            get;
            set;
        }

        /// <summary>
        /// Value converter.
        /// </summary>
        public Object[] ValueConverter
        {
            get;
            set;
        }

        /// <summary>
        /// CheckType for this VM.
        /// </summary>
        public int CheckType
        {
            get;
            set;
        }

        /// <summary>
        /// MemberType for this VM.
        /// </summary>
        public int MemberType
        {
            get;
            set;
        }

        /// <summary>
        /// Code Type
        /// </summary>
        public int CodeType
        {
            get;
            set;
        }

        /// <summary>
        /// Setup description.
        /// </summary>
        public string[] SourceDescription
        {
            // Readable only inside this class, where Description consumes it; callers can only
            // assign it.
            private get;
            set;
        }

        /// <summary>
        /// Description key for Code Setup.
        /// </summary>
        public string DescriptionCode
        {
            // Read by Clause and by other types in the same assembly; appended below the setup
            // clause.
            internal get;
            set;
        }

        /// <summary>
        /// Description key for Equations Setup.
        /// </summary>
        public string DescriptionEquations
        {
            // Readable only by Description, which renders it after the translated short equations
            // label.
            private get;
            set;
        }

        /// <summary>
        /// Returns true if the item is presented as a table in table.
        /// </summary>
        /// <returns>True for table in table.</returns>
        internal abstract bool IsItemTableInTable();

        /// <summary>
        /// Returns the value presented as a table in table.
        /// </summary>
        /// <returns>Table text.</returns>
        internal abstract string GetTableInTable();

        /// <summary>
        /// Returns Number of values.
        /// </summary>
        /// <returns>Number of values.</returns>
        internal abstract int GetNumberOfValues();

        /// <summary>
        /// Returns base value.
        /// </summary>
        /// <returns>Value text.</returns>
        internal abstract string GetBaseValue();

        /// <summary>
        /// Returns Value for index.
        /// </summary>
        /// <param name="inx">Index.</param>
        /// <returns>Value.</returns>
        internal abstract string GetValue(int inx);

        /// <summary>
        /// Index of the Setup.
        /// </summary>
        internal int GetSetupIndex()
        {
            // The setup index is the Id of the wrapped setup, not a position in any list.
            return this.SetupValueBase.Id;
        }

        /// <summary>
        /// True whenever a Prefixes array is assigned, even an empty one; subclasses may override
        /// the rule.
        /// </summary>
        public virtual bool AddPrefix()
        {
            return this.Prefixes != null;
        }

        /// <summary>
        /// Returns Number of values.
        /// </summary>
        /// <param name="valueObject">Value object.</param>
        /// <returns>Number of values.</returns>
        internal int GetNumberOfValues(object valueObject)
        {
            // Matching is on the exact generic arguments. Any other instantiation, or a single
            // value, counts as 1; for example, Setup3Values<bool, double, double> gives 3.
            if (valueObject is Setup2Values<double, double>)
            {
                return 2;
            }

            if (valueObject is Setup4Values<bool, double, double, double>)
            {
                return 4;
            }

            if (valueObject is Setup3Values<bool, double, double>)
            {
                return 3;
            }

            if (valueObject is Setup2Values<bool, double>)
            {
                return 2;
            }

            if (valueObject is Setup2Values<bool, StrutAngleMethod>)
            {
                return 2;
            }

            if (valueObject is Setup2Values<bool, string>)
            {
                return 2;
            }

            return 1;
        }

        /// <summary>
        /// Returns Prefix for index.
        /// </summary>
        /// <param name="inx">Index.</param>
        /// <returns>Prefix text.</returns>
        internal virtual string GetPrefix(int inx)
        {
            // A null array or an index past the end gives an empty prefix instead of an exception.
            if (Prefixes == null || inx >= Prefixes.Length)
            {
                return string.Empty;
            }

            return Prefixes[inx];
        }

        /// <summary>
        /// Returns Prefixes.
        /// </summary>
        /// <returns>Prefixes.</returns>
        internal virtual string[] GetPrefixes()
        {
            return Prefixes;
        }

        /// <summary>
        /// Returns Value for index.
        /// </summary>
        /// <param name="valueObject">Value object.</param>
        /// <param name="inx">Index.</param>
        /// <param name="converters">Used converters for value.</param>
        /// <returns>Value.</returns>
        internal string GetValue(object valueObject, int inx, object[] converters)
        {
            // For each known type, the branch passes its own position (0 to 3) to ValueToString,
            // so the converter and postfix at that index apply. An index beyond the last one falls
            // into the final else; for example, inx 5 on a two-value setup returns Value2.
            if (valueObject is Setup2Values<double, double>)
            {
                Setup2Values<double, double> setup = (Setup2Values<double, double>)valueObject;
                if (inx == 0)
                {
                    return ValueToString(setup.Value1, 0, converters);
                }
                else
                {
                    return ValueToString(setup.Value2, 1, converters);
                }
            }

            // Value1 is the bool, so index 0 renders as on/off text and indexes 1 to 3 render as
            // numbers.
            if (valueObject is Setup4Values<bool, double, double, double>)
            {
                Setup4Values<bool, double, double, double> setup = (Setup4Values<bool, double, double, double>)valueObject;
                if (inx == 0)
                {
                    return ValueToString(setup.Value1, 0, converters);
                }
                else if (inx == 1)
                {
                    return ValueToString(setup.Value2, 1, converters);
                }
                else if (inx == 2)
                {
                    return ValueToString(setup.Value3, 2, converters);
                }
                else
                {
                    return ValueToString(setup.Value4, 3, converters);
                }
            }

            if (valueObject is Setup3Values<bool, double, double>)
            {
                Setup3Values<bool, double, double> setup = (Setup3Values<bool, double, double>)valueObject;
                if (inx == 0)
                {
                    return ValueToString(setup.Value1, 0, converters);
                }
                else if (inx == 1)
                {
                    return ValueToString(setup.Value2, 1, converters);
                }
                else
                {
                    return ValueToString(setup.Value3, 2, converters);
                }
            }

            if (valueObject is Setup2Values<bool, double>)
            {
                Setup2Values<bool, double> setup = (Setup2Values<bool, double>)valueObject;
                if (inx == 0)
                {
                    return ValueToString(setup.Value1, 0, converters);
                }
                else
                {
                    return ValueToString(setup.Value2, 1, converters);
                }
            }

            // Value2 is neither bool nor string, so it goes through the converter at index 1 if
            // one is set, otherwise ToString, with a postfix.
            if (valueObject is Setup2Values<bool, StrutAngleMethod>)
            {
                Setup2Values<bool, StrutAngleMethod> setup = (Setup2Values<bool, StrutAngleMethod>)valueObject;
                if (inx == 0)
                {
                    return ValueToString(setup.Value1, 0, converters);
                }
                else
                {
                    return ValueToString(setup.Value2, 1, converters);
                }
            }

            if (valueObject is Setup2Values<bool, string>)
            {
                Setup2Values<bool, string> setup = (Setup2Values<bool, string>)valueObject;
                if (inx == 0)
                {
                    return ValueToString(setup.Value1, 0, converters);
                }
                else
                {
                    return ValueToString(setup.Value2, 1, converters);
                }
            }

            // Unlike GetNumberOfValues, which counts unknown types as one value, this method
            // throws for any type not listed above.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Converts value object to string.
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="inx">Index.</param>
        /// <param name="converters">Used converters for value.</param>
        /// <returns>Value as string.</returns>
        internal string ValueToString(object value, int inx, object[] converters)
        {
            // A Template overrides every other rule, and its result gets no postfix appended.
            if (Template != null)
            {
                return Template.GetValue(value);
            }

            if (value is bool)
            {
                // Booleans use the on/off converter with the current UI culture and never get a
                // postfix.
                return (new BooleanToOnOffStringConverter().Convert(value, typeof(String), null, Thread.CurrentThread.CurrentUICulture)).ToString();
            }

            // Strings are returned as-is, also without a postfix.
            if (value is string)
            {
                return value as string;
            }

            // The converter is used only when the index is within the array and the entry is not
            // null; otherwise the value falls through to ToString below.
            if (converters != null && converters.Length > inx && inx >= 0)
            {
                if (converters[inx] != null)
                {
                    // The converter is asked for a double target type, and its result is
                    // stringified before the postfix from ValuePostfix is added.
                    return ((converters[inx] as IValueConverter).Convert(value, typeof(double), null, Thread.CurrentThread.CurrentUICulture)).ToString() + ValuePostfix(value, inx, converters);
                }
            }

            // The fallback for numbers and enums without a converter, still followed by any
            // postfix.
            return value.ToString() + ValuePostfix(value, inx, converters);
        }

        /// <summary>
        /// Explicit Postfixes take priority at the same index. Otherwise a double with a converter
        /// at that index gets a sign from the converter, obtained by converting 1.0 with the
        /// "htmlSign" parameter. For example, Postfixes ["mm"] with index 0 always yields "mm",
        /// whatever converter is set.
        /// </summary>
        private string ValuePostfix(object value, int inx, object[] converters)
        {
            if (Postfixes != null && inx < this.Postfixes.Length)
            {
                return this.Postfixes[inx];
            }

            // Only boxed doubles qualify for the converter sign; other numeric or enum values get
            // no sign.
            if ((value is double) && converters != null && converters.Length > inx && inx >= 0 && converters[inx] != null)
            {
                return ((converters[inx] as IValueConverter).Convert(1.0, typeof(String), "htmlSign", Thread.CurrentThread.CurrentUICulture)).ToString();
            }

            // No explicit postfix and no applicable converter, so nothing is appended to the
            // value.
            return string.Empty;
        }
    }
}
