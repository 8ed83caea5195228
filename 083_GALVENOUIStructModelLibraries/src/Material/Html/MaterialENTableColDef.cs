/*
 * Supplies the column layouts for the Eurocode material tables of steel, concrete, reinforcement
 * and prestressing steel. Each method returns a new array of TableColumnDefinition. The first
 * argument is a key, which for steel and reinforcement matches a property name of
 * MaterialENSteelTableVM or MaterialENReinfTableVM. The header is a resource string or subscript
 * markup from WriteSubscriptValue, and the third argument is the value converter, null for Name
 * and OtherParameters. In every method the entries placed after OtherParameters are the ones
 * flagged OnlyForExplanations.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Libraries.Material;
using GALVENO.UI.StructModel.Libraries.Material.Ec2;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
    /// <summary>
    /// Holds no state: every call builds new converters and new definitions, so one table's column
    /// objects are never shared with another call's.
    /// </summary>
    public static class MaterialENTableColDef
    {
        /// <summary>
        /// Steel layout with Name and five value columns; unlike the other three methods, no column
        /// gets the fourth and fifth constructor arguments carrying a MaterialDictionary_Exp text.
        /// </summary>
        public static IEnumerable<TableColumnDefinition> GetMaterialSteelENColDef(System.Globalization.CultureInfo requiredCulture)
        {
            // GetString with requiredCulture picks the header language independently of the
            // thread's UI culture, and returns null if a key such as "Other" is not found.
            // requiredCulture is used only for these Name, UnitMass and Other lookups; the
            // remaining headers come from static resource properties.
            ResourceManager manager = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager; //Manager to get Material Parametres Language 
            // One converter of each kind is created per call and shared by every column that uses
            // it in the returned array.
            StressConverter stress = new StressConverter();
            CoeffConverter rat = new CoeffConverter();
            UnitWeightConverter unitWeight = new UnitWeightConverter();
            // In all four layouts Name carries RowSpanCount = 2 and OtherParameters carries
            // ColumnAsRow with ColumnAsRowBegin = 2; the two settings always appear together with
            // the same value. E uses the stress converter, Poisson the coefficient converter and
            // UnitMass the unit-weight converter.
            return new TableColumnDefinition[]
           {
                new TableColumnDefinition("Name", manager.GetString("Name", requiredCulture), null){HorizontalAlignment = HorizontalAlignment.Left, RowSpanCount = 2},
                new TableColumnDefinition("Fy", ProtocolHelpersCs.WriteSubscriptValue("f", "y"), stress){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("Fu", ProtocolHelpersCs.WriteSubscriptValue("f", "u"), stress){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("E", "E", stress){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("Poisson", "ν", rat){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("UnitMass", manager.GetString("UnitMass", requiredCulture), unitWeight){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("OtherParameters", manager.GetString("Other", requiredCulture), null){ColumnAsRow = true, ColumnAsRowBegin = 2}

           };
        }

        /// <summary>
        /// Concrete layout: the f_ck, f_cm, f_ctm and E_cm columns each get a
        /// MaterialDictionary_Exp text and true as extra arguments. The two strain entries after
        /// OtherParameters, headed ε_c and ε_cu, are flagged OnlyForExplanations.
        /// </summary>
        public static IEnumerable<TableColumnDefinition> GetMaterialConcreteENColDef(System.Globalization.CultureInfo requiredCulture)
        {
            ResourceManager manager = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager; //Manager to get Material Parametres Language 

            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary.MergedDictionaries.Add(new System.Windows.ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/GALVENO.LibrariesPresentation;component/Material/MaterialDictionary.xaml")
            });
            StressConverter stress = new StressConverter();
            CoeffConverter rat = new CoeffConverter();
            UnitWeightConverter unitWeight = new UnitWeightConverter();
            // Symbol headers are generated subscript markup, Name, UnitMass and Other are
            // localized strings, and ν is a literal character.
            return new TableColumnDefinition[]
           {
                new TableColumnDefinition("Name", manager.GetString("Name", requiredCulture), null){HorizontalAlignment = HorizontalAlignment.Left, RowSpanCount = 2},
                new TableColumnDefinition("Fck", ProtocolHelpersCs.WriteSubscriptValue("f", "ck"), stress,Resources.MaterialDictionary_ExpFck, true){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("Fcm", ProtocolHelpersCs.WriteSubscriptValue("f", "cm"), stress,Resources.MaterialDictionary_ExpFcm, true){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("Fctm", ProtocolHelpersCs.WriteSubscriptValue("f", "ctm"), stress, Resources.MaterialDictionary_ExpFctm, true){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("Ecm", ProtocolHelpersCs.WriteSubscriptValue("E", "cm"), stress,  Resources.MaterialDictionary_ExpEcm, true){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("Poisson", "ν", rat){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("UnitMass", manager.GetString("UnitMass", requiredCulture), unitWeight){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("OtherParameters", manager.GetString("Other", requiredCulture), null){ColumnAsRow = true, ColumnAsRowBegin = 2},
                new TableColumnDefinition("Ecm", ProtocolHelpersCs.WriteSubscriptValue("ε", "c"), stress, Resources.MaterialDictionary_ExpEpsc1, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
                new TableColumnDefinition("Ecm", ProtocolHelpersCs.WriteSubscriptValue("ε", "cu"), stress, Resources.MaterialDictionary_ExpEpscu, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true}

           };
        }

        /// <summary>
        /// Reinforcement layout whose keys Name, Fyk, Ftk, E, Poisson, UnitMass and OtherParameters
        /// all match properties of MaterialENReinfTableVM.
        /// </summary>
        public static IEnumerable<TableColumnDefinition> GetMaterialReinfENColDef(System.Globalization.CultureInfo requiredCulture)
        {
            ResourceManager manager = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager; //Manager to get Material Parametres Language 

            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary.MergedDictionaries.Add(new System.Windows.ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/GALVENO.LibrariesPresentation;component/Material/MaterialDictionary.xaml")
            });
            // As in the other methods, the stress converter also serves E, because the modulus is
            // given in stress units.
            StressConverter stress = new StressConverter();
            CoeffConverter rat = new CoeffConverter();
            UnitWeightConverter unitWeight = new UnitWeightConverter();
            // Epsuk follows OtherParameters and is flagged OnlyForExplanations.
            // MaterialENReinfTableVM has no Epsuk property, so in the row the strain appears only
            // inside the OtherParameters fragment as ε_uk.
            return new TableColumnDefinition[]
           {
                new TableColumnDefinition("Name", manager.GetString("Name", requiredCulture), null){RowSpanCount = 2, HorizontalAlignment = HorizontalAlignment.Left},
                new TableColumnDefinition("Fyk", ProtocolHelpersCs.WriteSubscriptValue("f", "yk"), stress, Resources.MaterialDictionary_ExpFyk, true){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("Ftk", ProtocolHelpersCs.WriteSubscriptValue("f", "tk"), stress, Resources.MaterialDictionary_ExpFtk, true){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("E", "E",stress,  Resources.MaterialDictionary_ExpEr, true){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("Poisson", "ν", rat){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("UnitMass", manager.GetString("UnitMass", requiredCulture), unitWeight){HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("OtherParameters", manager.GetString("Other", requiredCulture), null){ColumnAsRow = true, ColumnAsRowBegin = 2},
                 new TableColumnDefinition("Epsuk", ProtocolHelpersCs.WriteSubscriptValue("ε", "uk"), stress, Resources.MaterialDictionary_ExpEpsuk, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
           };
        }

        /// <summary>
        /// Prestressing steel layout: Name plus four value columns (f_pk, f_p01k, E, UnitMass) with
        /// no Poisson column. Its visible columns are centred rather than right-aligned. They are
        /// followed by ten OnlyForExplanations entries for F_m, F_p01, F_r, the ρ values, ε_uk,
        /// A_gt, type and diagram type.
        /// </summary>
        public static IEnumerable<TableColumnDefinition> GetMaterialPrestressSteelENColDef(System.Globalization.CultureInfo requiredCulture)
        {
            ResourceManager manager = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager; //Manager to get Material Parametres Language 

            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary.MergedDictionaries.Add(new System.Windows.ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/GALVENO.LibrariesPresentation;component/Material/MaterialDictionary.xaml")
            });
            // The coefficient converter built here is not assigned to any column, since this
            // layout has no Poisson column.
            StressConverter stress = new StressConverter();
            CoeffConverter rat = new CoeffConverter();
            UnitWeightConverter unitWeight = new UnitWeightConverter();
            // The Type and DiagramType entries take their headers from the same resource
            // properties that MaterialENReinfTableVM uses for its Type and DiagramType spans, so
            // the labels in the explanations and in the row fragments agree.
            return new TableColumnDefinition[]
           {
                new TableColumnDefinition("Name", manager.GetString("Name", requiredCulture), null){HorizontalAlignment = HorizontalAlignment.Left, RowSpanCount = 2},
                new TableColumnDefinition("Fpk", ProtocolHelpersCs.WriteSubscriptValue("f", "pk"), stress, Resources.MaterialDictionary_ExpFpk, true){HorizontalAlignment = HorizontalAlignment.Center},
                new TableColumnDefinition("Fp01k", ProtocolHelpersCs.WriteSubscriptValue("f", "p01k"), stress, Resources.MaterialDictionary_ExpFp01, true){HorizontalAlignment = HorizontalAlignment.Center},
                new TableColumnDefinition("E", "E",stress,  Resources.MaterialDictionary_ExpEp, true){HorizontalAlignment = HorizontalAlignment.Center},
                new TableColumnDefinition("UnitMass", manager.GetString("UnitMass", requiredCulture), unitWeight){HorizontalAlignment = HorizontalAlignment.Center},
                new TableColumnDefinition("OtherParameters", manager.GetString("Other", requiredCulture), null){ColumnAsRow = true, ColumnAsRowBegin = 2},
                new TableColumnDefinition("Fm", ProtocolHelpersCs.WriteSubscriptValue("F", "m"), stress, Resources.MaterialDictionary_ExpFm, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
                new TableColumnDefinition("Fp01", ProtocolHelpersCs.WriteSubscriptValue("F", "p01"), stress, Resources.MaterialDictionary_ExpFp01, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
                new TableColumnDefinition("Fr", ProtocolHelpersCs.WriteSubscriptValue("F", "r"), stress, Resources.MaterialDictionary_ExpFr, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
                new TableColumnDefinition("Ro1000", ProtocolHelpersCs.WriteSubscriptValue("ρ", "1000"), stress, Resources.MaterialDictionary_ExpRo1000, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
                new TableColumnDefinition("RoInfinity", ProtocolHelpersCs.WriteSubscriptValue("ρ", "∞"), stress, Resources.MaterialDictionary_ExpRoInfinity, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
                new TableColumnDefinition("RoInfinity", ProtocolHelpersCs.WriteSubscriptValue("ρ", "∞"), stress, Resources.MaterialDictionary_ExpRoInfinity, false){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
                new TableColumnDefinition("Epsuk", ProtocolHelpersCs.WriteSubscriptValue("ε", "uk"), stress, Resources.MaterialDictionary_ExpEpsuk, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
                new TableColumnDefinition("Agt", ProtocolHelpersCs.WriteSubscriptValue("A", "gt"), stress, Resources.MaterialDictionary_ExpAgt, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
                new TableColumnDefinition("Type", GALVENO.UI.StructModel.Libraries.Properties.Resources.Type, stress, Resources.MaterialDictionary_ExpType, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true},
                new TableColumnDefinition("DiagramType", Resources.MaterialDictionary_DiagramType, stress, Resources.MaterialDictionary_ExpDiagramType, true){HorizontalAlignment = HorizontalAlignment.Right, OnlyForExplanations = true}

           };
        }
    }
}
