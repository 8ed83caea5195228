/*
 * Builds the in-memory cell table for a CSV export of concrete materials, as rows of string cells.
 * One method takes the element headers, looks at the first stored element to pick a column layout,
 * and writes three descriptive rows first: column names, unit labels and unit coefficients. It
 * then writes a single "Data" marker row, then one row per element, with each number divided into
 * the display unit and formatted with a comma decimal separator. Elements are handled either
 * through typed concrete interfaces or, for MprlElementData, through property lookups keyed by
 * strings and a country code read from the stored data.
 */
using GALVENO;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Material;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SyneLin.MprlClient.Editor.Util
{
    public partial class ExporterCSV
    {
        /// <summary>
        /// Returns null when the table is empty, otherwise the cell rows in this order: header,
        /// unit and unit-coefficient rows (only if the first element matched a layout branch), the
        /// "Data" marker row, then data rows in the order of the headers. Each data row starts with
        /// the header's name and its element id in the two leading columns that the descriptive
        /// rows label or leave blank. An element that matches no branch produces no row and raises
        /// nothing.
        /// </summary>
        private static IList<IList<string>> CreateMaterialTableData_Concrete(IStorage storage, IList<IMprlElementHeader> table)
        {
            // An empty header list yields null rather than an empty table, so callers must check
            // for null before writing. It also means table.First() below is reached only with at
            // least one header.
            if (!table.Any()) return null;

            // Each inner list is one CSV line. Rows may differ in length, because each layout and
            // each element kind adds its own set of cells.
            var result = new List<IList<string>>();

            // A new NumberFormatInfo starts from invariant-style defaults. Only the separators set
            // below are changed, so number output does not depend on the current culture of the
            // machine running the export.
            var ni = new NumberFormatInfo();
            // Every numeric cell is written with a comma as decimal separator, matching the
            // hard-coded coefficient cells such as "0,0001". For example, a Poisson value of 0.2
            // comes out as "0,2".
            ni.NumberDecimalSeparator = ",";
            // An empty group separator keeps grouping characters out of numeric cells that use
            // this format.
            ni.NumberGroupSeparator = "";

            // Only the first header's element is inspected to pick the column layout. Later
            // elements are not checked against it, so a table that mixes kinds gets descriptive
            // rows that match the first element only.
            var firstElement = storage.GetElement(table.First());
            // Holds the default CountryCode until the first element proves to be MprlElementData.
            // The same variable is overwritten for each MprlElementData element inside the loop
            // below, so after the loop starts it no longer describes the first element.
            var countryCode = default(CountryCode);
            // For typed elements the layout comes from the interface alone. Only MprlElementData
            // needs its country code read from the stored property data.
            if (firstElement is MprlElementData)
            {
                // The stored value is converted to text and parsed by enum member name. Enum.Parse
                // throws if that text names no CountryCode member, and that aborts the whole
                // export. No parse-failure branch exists.
                countryCode = (CountryCode)Enum.Parse(typeof(CountryCode), ReadProperty((firstElement as MprlElementData).Data, "IMprlMaterial.CountryCode").ToString());
            }

            // The typed ECEN and GFRP interfaces, and MprlElementData with EUR or CHN, share one
            // layout of 29 named columns. The checks run in order, so an element matching this
            // condition never reaches the later layouts even if it also implements another
            // concrete interface.
            if (firstElement is IMprlMatConcreteECEN || firstElement is IMprlMatConcreteGFRP ||
                (firstElement is MprlElementData && countryCode == CountryCode.EUR) ||
                (firstElement is MprlElementData && countryCode == CountryCode.CHN))
            {
                // Column-name row. The first cell labels the row kind and the second names the
                // element id column. The remaining cells are the material properties in the exact
                // order in which the data rows below add their values.
                result.Add(new List<string>()
                                {
                                    "\"Header\"",
                                    "\"ElementID\"",
                                    "\"E\"",
                                    "\"G\"",
                                    "\"Poisson\"",
                                    "\"UnitMass\"",
                                    "\"SpecificHeat\"",
                                    "\"ThermalExpansion\"",
                                    "\"ThermalConductivity\"",
                                    "\"Ecm\"",
                                    "\"Fck\"",
                                    "\"Fcm\"",
                                    "\"Fctm\"",
                                    "\"Fctk_0_05\"",
                                    "\"Fctk_0_95\"",
                                    "\"NFactor\"",
                                    "\"Epsc1\"",
                                    "\"Epsc2\"",
                                    "\"Epsc3\"",
                                    "\"Epscu1\"",
                                    "\"Epscu2\"",
                                    "\"Epscu3\"",
                                    "\"StoneDiameter\"",
                                    "\"CementClass\"",
                                    "\"AggregateType\"",
                                    "\"DiagramType\"",
                                    "\"PlainConcreteDiagram\"",
                                    "\"SilicaFume\"",
                                    "\"CalculateDependentValues\""
                                });
                // Unit-label row. The empty second cell sits under ElementID, which has no unit.
                // Each later label names the unit that the matching data cell is divided into. For
                // example, E is labelled MPa because data rows divide E by 1.0E6.
                result.Add(new List<string>()
                                {
                                    "\"Unit\"",
                                    "",
                                    "\"MPa\"", //E
                                    "\"MPa\"", //G
                                    "\"-\"", //Poisson
                                    "\"kg/m3\"", //UnitMass
                                    "\"K\"", //SpecificHeat
                                    "\"-\"", //ThermalExpansion
                                    "\"10e-6/K\"", //ThermalConductivity
                                    "\"MPa\"", //Ecm
                                    "\"MPa\"", //Fck
                                    "\"MPa\"", //Fcm
                                    "\"MPa\"", //Fctm
                                    "\"MPa\"", //Fctk_0_05
                                    "\"MPa\"", //Fctk_0_95
                                    "\"-\"", //NFactor
                                    "\"1e-4\"", //Epsc1
                                    "\"1e-4\"", //Epsc2
                                    "\"1e-4\"", //Epsc3
                                    "\"1e-4\"", //Epscu1
                                    "\"1e-4\"", //Epscu2
                                    "\"1e-4\"", //Epscu3
                                    "\"mm\"", //StoneDiameter
                                    "\"-\"", //CementClass
                                    "\"-\"", //AggregateType
                                    "\"-\"", //DiagramType
                                    "\"-\"", //PlainConcreteDiagram
                                    "\"boolean\"", //SilicaFume
                                    "\"boolean\"" //CalculateDependentValues
                                });
                // Unit-coefficient row. Each number is the divisor applied to that column in the
                // data rows, so multiplying an exported value by it recovers the stored value. For
                // example, an exported E of 30000 times 1000000 gives 3.0E10. Numbers here are
                // literal text already using the comma decimal separator, not values formatted
                // through ni. The trailing empty cells cover enum and boolean columns, which have
                // no scale.
                result.Add(new List<string>()
                                {
                                    "\"UnitCoeff\"",
                                    "",
                                    "1000000", //E
                                    "1000000", //G
                                    "1", //Poisson
                                    "1", //UnitMass
                                    "1",//SpecificHeat
                                    "1", //ThermalExpansion
                                    "1,00E-006", //ThermalConductivity
                                    "1000000", //Ecm
                                    "1000000",//Fck
                                    "1000000", //Fcm
                                    "1000000", //Fctm
                                    "1000000", //Fctk_0_05
                                    "1000000", //Fctk_0_95
                                    "1",//NFactor
                                    "0,0001", //Epsc1
                                    "0,0001", //Epsc2
                                    "0,0001", //Epsc3
                                    "0,0001", //Epscu1
                                    "0,0001",//Epscu2
                                    "0,0001",//Epscu3
                                    "0,001", //StoneDiameter
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    ""
                                });
            }
            else if (firstElement is IMprlMaterialConcreteSIA || (firstElement is MprlElementData && countryCode == CountryCode.CHE))
            {
                // The SIA layout, also used for MprlElementData with country code CHE. It adds Tck
                // and uses Nfc, Epsc1d and Epsc2d. It has only the two strain columns and no
                // SilicaFume column, which gives 25 named columns.
                result.Add(new List<string>()
                                {
                                    "\"Header\"",
                                    "\"ElementID\"",
                                    "\"E\"",
                                    "\"G\"",
                                    "\"Poisson\"",
                                    "\"UnitMass\"",
                                    "\"SpecificHeat\"",
                                    "\"ThermalExpansion\"",
                                    "\"ThermalConductivity\"",
                                    "\"Ecm\"",
                                    "\"Fck\"",
                                    "\"Fcm\"",
                                    "\"Fctm\"",
                                    "\"Tck\"",
                                    "\"Fctk_0_05\"",
                                    "\"Fctk_0_95\"",
                                    "\"Nfc\"",
                                    "\"Epsc1d\"",
                                    "\"Epsc2d\"",
                                    "\"StoneDiameter\"",
                                    "\"CementClass\"",
                                    "\"AggregateType\"",
                                    "\"DiagramType\"",
                                    "\"PlainConcreteDiagram\"",
                                    "\"CalculateDependentValues\""
                                });
                // Unit labels for the SIA layout. Strain columns are labelled 1e-4, matching the
                // 1.0E-4 divisor the typed SIA rows apply to Epsc1d and Epsc2d. Stresses are
                // labelled MPa, matching the 1.0E6 divisor.
                result.Add(new List<string>()
                                {
                                    "\"Unit\"",
                                    "",
                                    "\"MPa\"", //E
                                    "\"MPa\"", //G
                                    "\"-\"", //Poisson
                                    "\"kg/m3\"", //UnitMass
                                    "\"K\"", //SpecificHeat
                                    "\"-\"", //ThermalExpansion
                                    "\"10e-6/K\"", //ThermalConductivity

                                    "\"MPa\"", //Ecm
                                    "\"MPa\"", //Fck
                                    "\"MPa\"", //Fcm
                                    "\"MPa\"", //Fctm
                                    "\"MPa\"", //Tck
                                    "\"MPa\"", //Fctk_0_05
                                    "\"MPa\"", //Fctk_0_95
                                    "\"-\"", //Nfc
                                    "\"1e-4\"", //Epsc1d
                                    "\"1e-4\"", //Epsc2d
                                    "\"mm\"", //StoneDiameter
                                    "\"-\"", //CementClass
                                    "\"-\"", //AggregateType
                                    "\"-\"", //DiagramType
                                    "\"-\"", //PlainConcreteDiagram
                                    "\"boolean\"",
                                    "\"boolean\"", //CalculateDependentValues

                                });
                // Coefficient row for the SIA layout. These are text literals giving the
                // per-column divisor used when the data rows are built: 1000000 for stresses and
                // moduli, 0,0001 for strains and 0,001 for stone diameter.
                result.Add(new List<string>()
                                {
                                    "\"UnitCoeff\"",
                                    "",
                                    "1000000", //E
                                    "1000000", //G
                                    "1", //Poisson
                                    "1", //UnitMass
                                    "1",//SpecificHeat
                                    "1", //ThermalExpansion
                                    "1,00E-006", //ThermalConductivity

                                    "1000000", //Ecm
                                    "1000000",//Fck
                                    "1000000", //Fcm
                                    "1000000", //Fctm
                                    "1000000",//Tck
                                    "1000000", //Fctk_0_05
                                    "1000000", //Fctk_0_95
                                    "1",//Nfc
                                    "0,0001", //Epsc1d
                                    "0,0001", //Epsc2d
                                    "0,001", //StoneDiameter
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                });
            }
            else if (firstElement is IMprlMatConcreteACI || (firstElement is MprlElementData && countryCode == CountryCode.USA))
            {
                // The shorter ACI layout, also used for MprlElementData with country code USA. It
                // has the seven common material properties plus a single strength column Fc, so
                // ten columns in all.
                result.Add(new List<string>()
                                {
                                    "\"Header\"",
                                    "\"ElementID\"",
                                    "\"E\"",
                                    "\"G\"",
                                    "\"Poisson\"",
                                    "\"UnitMass\"",
                                    "\"SpecificHeat\"",
                                    "\"ThermalExpansion\"",
                                    "\"ThermalConductivity\"",
                                    "\"Fc\""
                                });

                // Unit labels for the ACI layout. Fc is labelled MPa because data rows divide it
                // by 1.0E6, the same as E and G.
                result.Add(new List<string>()
                                {
                                    "\"Unit\"",
                                    "",
                                    "\"MPa\"", //E
                                    "\"MPa\"", //G
                                    "\"-\"", //Poisson
                                    "\"kg/m3\"", //UnitMass
                                    "\"K\"", //SpecificHeat
                                    "\"-\"", //ThermalExpansion
                                    "\"10e-6/K\"", //ThermalConductivity
                                    "\"MPa\""//Fc
                                });
                // Coefficients for the ACI layout. Ten cells line up with the ten names in the
                // header row of this branch.
                result.Add(new List<string>()
                                {
                                    "\"UnitCoeff\"",
                                    "",
                                    "1000000", //E
                                    "1000000", //G
                                    "1", //Poisson
                                    "1", //UnitMass
                                    "1",//SpecificHeat
                                    "1", //ThermalExpansion
                                    "1,00E-006", //ThermalConductivity
                                    "1000000", //Fc
                                });
            }
            else if (firstElement is IMprlMaterialConcreteCAN || (firstElement is MprlElementData && countryCode == CountryCode.CAN))
            {
                // The CAN layout, also used for MprlElementData with country code CAN. Its ten
                // column names are the same as in the ACI layout, but the branch is chosen only
                // for the CAN interface or country code.
                result.Add(new List<string>()
                                {
                                    "\"Header\"",
                                    "\"ElementID\"",
                                    "\"E\"",
                                    "\"G\"",
                                    "\"Poisson\"",
                                    "\"UnitMass\"",
                                    "\"SpecificHeat\"",
                                    "\"ThermalExpansion\"",
                                    "\"ThermalConductivity\"",
                                    "\"Fc\""
                                });
                // Unit labels for the CAN layout, one per column. Fc is in MPa, matching its 1.0E6
                // divisor in both the typed and the property-keyed CAN rows.
                result.Add(new List<string>()
                                {
                                    "\"Unit\"",
                                    "",
                                    "\"MPa\"", //E
                                    "\"MPa\"", //G
                                    "\"-\"", //Poisson
                                    "\"kg/m3\"", //UnitMass
                                    "\"K\"", //SpecificHeat
                                    "\"-\"", //ThermalExpansion
                                    "\"10e-6/K\"", //ThermalConductivity
                                    "\"MPa\"" //Fc
                                });
                // Coefficients for the CAN layout, ten cells in the same order as the CAN column
                // names.
                result.Add(new List<string>()
                                {
                                    "\"UnitCoeff\"",
                                    "",
                                    "1000000", //E
                                "1000000", //G
                                "1", //Poisson
                                "1", //UnitMass
                                "1", //SpecificHeat
                                "1", //ThermalExpansion
                                "1,00E-006", //ThermalConductivity
                                "1000000", //Fc
                                });
            }
            else if (firstElement is IMprlMaterialConcreteAUS || (firstElement is MprlElementData && countryCode == CountryCode.AUS))
            {
                // The AUS layout, also used for MprlElementData with country code AUS. It has the
                // same ten columns as the ACI and CAN layouts.
                result.Add(new List<string>()
                                {
                                    "\"Header\"",
                                    "\"ElementID\"",
                                    "\"E\"",
                                    "\"G\"",
                                    "\"Poisson\"",
                                    "\"UnitMass\"",
                                    "\"SpecificHeat\"",
                                    "\"ThermalExpansion\"",
                                    "\"ThermalConductivity\"",
                                    "\"Fc\""
                                });
                // Unit labels for the AUS layout. Each label names the unit of the value after the
                // divisor the data rows apply.
                result.Add(new List<string>()
                                {
                                    "\"Unit\"",
                                    "",
                                    "\"MPa\"", //E
                                    "\"MPa\"", //G
                                    "\"-\"", //Poisson
                                    "\"kg/m3\"", //UnitMass
                                    "\"K\"", //SpecificHeat
                                    "\"-\"", //ThermalExpansion
                                    "\"10e-6/K\"", //ThermalConductivity
                                    "\"MPa\"" //Fc
                                });
                // Coefficients for the AUS layout, ten cells matching the AUS column names.
                result.Add(new List<string>()
                                {
                                    "\"UnitCoeff\"",
                                    "",
                                    "1000000", //E
                                    "1000000", //G
                                    "1", //Poisson
                                    "1", //UnitMass
                                    "1",//SpecificHeat
                                    "1", //ThermalExpansion
                                    "1,00E-006", //ThermalConductivity
                                    "1000000", //Fc
                                });
            }
            else if (firstElement is IMprlMaterialConcreteRUS || (firstElement is MprlElementData && countryCode == CountryCode.RUS))
            {
                // The RUS layout, also used for MprlElementData with country code RUS. The single
                // strength column is named Fck instead of Fc, and the data rows read Fck from the
                // RUS interface or the RUS-prefixed key.
                result.Add(new List<string>()
                                {
                                    "\"Header\"",
                                    "\"ElementID\"",
                                    "\"E\"",
                                    "\"G\"",
                                    "\"Poisson\"",
                                    "\"UnitMass\"",
                                    "\"SpecificHeat\"",
                                    "\"ThermalExpansion\"",
                                    "\"ThermalConductivity\"",
                                    "\"Fck\""
                                });
                // Unit labels for the RUS layout. Fck is in MPa because the rows divide it by
                // 1.0E6.
                result.Add(new List<string>()
                                {
                                    "\"Unit\"",
                                    "",
                                    "\"MPa\"", //E
                                    "\"MPa\"", //G
                                    "\"-\"", //Poisson
                                    "\"kg/m3\"", //UnitMass
                                    "\"K\"", //SpecificHeat
                                    "\"-\"", //ThermalExpansion
                                    "\"10e-6/K\"", //ThermalConductivity
                                    "\"MPa\"" //Fck
                                });
                // Coefficients for the RUS layout, ten cells matching its column names.
                result.Add(new List<string>()
                                {
                                    "\"UnitCoeff\"",
                                    "",
                                    "1000000", //E
                                    "1000000", //G
                                    "1", //Poisson
                                    "1", //UnitMass
                                    "1",//SpecificHeat
                                    "1", //ThermalExpansion
                                    "1,00E-006", //ThermalConductivity
                                    "1000000" //Fck
                                });
            }
            else if (firstElement is IMprlMaterialConcreteIND || (firstElement is MprlElementData && countryCode == CountryCode.IND))
            {
                // The IND layout, also used for MprlElementData with country code IND. After the
                // common properties come Ecm, Fck, Epsc2 and Epscu2, giving 13 columns.
                result.Add(new List<string>()
                                {
                                    "\"Header\"",
                                    "\"ElementID\"",
                                    "\"E\"",
                                    "\"G\"",
                                    "\"Poisson\"",
                                    "\"UnitMass\"",
                                    "\"SpecificHeat\"",
                                    "\"ThermalExpansion\"",
                                    "\"ThermalConductivity\"",
                                    "\"Ecm\"",
                                    "\"Fck\"",
                                    "\"Epsc2\"",
                                    "\"Epscu2\""
                                });
                // Unit labels for the IND layout. Unlike the 29-column layout, the two strain
                // columns here are labelled "-", which matches the typed IND rows dividing Epsc2
                // and Epscu2 by 1.0.
                result.Add(new List<string>()
                                {
                                    "\"Unit\"",
                                    "",
                                    "\"MPa\"", //E
                                    "\"MPa\"", //G
                                    "\"-\"", //Poisson
                                    "\"kg/m3\"", //UnitMass
                                    "\"K\"", //SpecificHeat
                                    "\"-\"", //ThermalExpansion
                                    "\"10e-6/K\"", //ThermalConductivity
                                    "\"MPa\"", //Ecm
                                    "\"MPa\"", //Fck
                                    "\"-\"", //Epsc2
                                    "\"-\""//Epscu2
                                });
                // Coefficients for the IND layout. The strain coefficients are 1, the same divisor
                // the typed IND rows use.
                result.Add(new List<string>()
                                {
                                    "\"UnitCoeff\"",
                                    "",
                                    "1000000", //E
                                    "1000000", //G
                                    "1", //Poisson
                                    "1", //UnitMass
                                    "1", //SpecificHeat
                                    "1", //ThermalExpansion
                                    "1,00E-006", //ThermalConductivity
                                    "1000000", //Ecm
                                    "1000000", //Fck
                                    "1", //Epsc2
                                    "1", //Epscu2
                                });
            }
            else if (firstElement is IMprlMaterialConcreteHKG || (firstElement is MprlElementData && countryCode == CountryCode.HKG))
            {
                // The HKG layout, also used for MprlElementData with country code HKG. It has Ecm,
                // the strength column Fcu and one ultimate strain Epscu2, giving 12 columns.
                result.Add(new List<string>()
                                {
                                    "\"Header\"",
                                    "\"ElementID\"",
                                    "\"E\"",
                                    "\"G\"",
                                    "\"Poisson\"",
                                    "\"UnitMass\"",
                                    "\"SpecificHeat\"",
                                    "\"ThermalExpansion\"",
                                    "\"ThermalConductivity\"",
                                    "\"Ecm\"",
                                    "\"Fcu\"",
                                    "\"Epscu2\""
                                });
                // Unit labels for the HKG layout. Epscu2 is labelled "-" to match the divisor of
                // 1.0 in the typed HKG rows.
                result.Add(new List<string>()
                                {
                                    "\"Unit\"",
                                    "",
                                    "\"MPa\"", //E
                                    "\"MPa\"", //G
                                    "\"-\"", //Poisson
                                    "\"kg/m3\"", //UnitMass
                                    "\"K\"", //SpecificHeat
                                    "\"-\"", //ThermalExpansion
                                    "\"10e-6/K\"", //ThermalConductivity
                                    "\"MPa\"", //Ecm
                                    "\"MPa\"", //Fcu
                                    "\"-\""//Epscu2
                                });
                // Coefficients for the HKG layout, 12 cells matching the HKG column names.
                result.Add(new List<string>()
                                {
                                    "\"UnitCoeff\"",
                                    "",
                                    "1000000", //E
                                    "1000000", //G
                                    "1", //Poisson
                                    "1", //UnitMass
                                    "1", //SpecificHeat
                                    "1", //ThermalExpansion
                                    "1,00E-006", //ThermalConductivity
                                    "1000000", //Ecm
                                    "1000000", //Fcu
                                    "1", //Epscu2
                                });
            }

            // This single-cell marker always follows the descriptive rows and separates them from
            // element rows. It is added even when the first element matched no layout branch, in
            // which case it becomes the first row of the result.
            result.Add(new List<string>() { "\"Data\"" });

            // Each header is looked up again in storage, including the first one already fetched
            // above. A header listed twice therefore produces two identical rows, one per
            // occurrence.
            foreach (IMprlElementHeader header in table)
            {
                // The element kind decides which branch builds its row. The chain is tested in a
                // fixed order and the first match wins, so an element implementing several
                // concrete interfaces is exported only through the earliest one below.
                IMprlElement element = storage.GetElement(header);

                // Typed ECEN elements come first. Their row fills the same 29 columns, in order,
                // as the names and units written for the ECEN/GFRP layout.
                if (element is IMprlMatConcreteECEN)
                {
                    // The same element is viewed through two interfaces: IMprlMaterial supplies
                    // the seven common properties and the concrete interface supplies
                    // code-specific values. Both casts use "as", so a type that matched the "is"
                    // test but did not also implement IMprlMaterial would leave elM null and fail
                    // on first use.
                    IMprlMaterial elM = element as IMprlMaterial;
                    IMprlMatConcreteECEN el = element as IMprlMatConcreteECEN;

                    // Each number is divided by its column's divisor and formatted with "G" and
                    // the comma separator. For example, E = 3.0E10 gives 3.0E10 / 1.0E6 = 30000,
                    // written "30000", and Fctm = 2.6E6 gives "2,6". The Guid uses the "B" format,
                    // which is 32 hex digits with hyphens inside braces. Enum columns are written
                    // as their integer values and the three flags as the bool text "True" or
                    // "False".
                    List<string> resultData = new List<string>
                    {
                        Quotation(header.Name), //id
                        Quotation(header.UniqueElementId.ToString("B")), //ElementID
                        (elM.E / (1.0E6)).ToString("G", ni), //E
                        (elM.G / (1.0E6)).ToString("G", ni), //G
                        (elM.Poisson / (1.0)).ToString("G", ni), //Poisson
                        (elM.UnitMass / (1.0)).ToString("G", ni), //UnitMass
                        (elM.SpecificHeat / (1.0)).ToString("G", ni), //SpecificHeat
                        (elM.ThermalExpansion / (1.0)).ToString("G", ni), //ThermalExpansion
                        (elM.ThermalConductivity / (1.0E-6)).ToString("G", ni), //ThermalConductivity

                        (el.Ecm / (1.0E6)).ToString("G", ni),
                        (el.Fck / (1.0E6)).ToString("G", ni),
                        (el.Fcm / (1.0E6)).ToString("G", ni),
                        (el.Fctm / (1.0E6)).ToString("G", ni),
                        (el.Fctk_0_05 / (1.0E6)).ToString("G", ni),
                        (el.Fctk_0_95 / (1.0E6)).ToString("G", ni),
                        (el.NFactor / (1.0)).ToString("G", ni),
                        (el.Epsc1 / (1.0E-4)).ToString("G", ni),
                        (el.Epsc2 / (1.0E-4)).ToString("G", ni),
                        (el.Epsc3 / (1.0E-4)).ToString("G", ni),
                        (el.Epscu1 / (1.0E-4)).ToString("G", ni),
                        (el.Epscu2 / (1.0E-4)).ToString("G", ni),
                        (el.Epscu3 / (1.0E-4)).ToString("G", ni),
                        (el.StoneDiameter / (1.0E-3)).ToString("G", ni),
                        ((int)el.CementClass).ToString(),
                        ((int)el.AggregateType).ToString(),
                        ((int)el.DiagramType).ToString(),
                        Quotation(el.PlainConcreteDiagram.ToString()),
                        Quotation(el.SilicaFume.ToString()),
                        Quotation(el.CalculateDependentValues.ToString())
                    };

                    // The row is appended right after it is built, so data rows keep the order of
                    // the headers in the table.
                    result.Add(resultData);
                }
                else if (element is IMprlMaterialConcreteSIA)
                {
                    // Common properties again come through IMprlMaterial, while Tck, Nfc and the
                    // design strains come from the SIA interface.
                    IMprlMaterial elM = element as IMprlMaterial;
                    IMprlMaterialConcreteSIA el = element as IMprlMaterialConcreteSIA;

                    // This row's 25 cells line up with the 25 names in the SIA layout. Strains
                    // Epsc1d and Epsc2d are divided by 1.0E-4 and stone diameter by 1.0E-3. Enum
                    // columns are written as integers and the two flags are quoted bool text.
                    List<string> resultData = new List<string>
                    {
                        Quotation(header.Name), //id
                        Quotation(header.UniqueElementId.ToString("B")), //ElementID
                        (elM.E / (1.0E6)).ToString("G", ni), //E
                        (elM.G / (1.0E6)).ToString("G", ni), //G
                        (elM.Poisson / (1.0)).ToString("G", ni), //Poisson
                        (elM.UnitMass / (1.0)).ToString("G", ni), //UnitMass
                        (elM.SpecificHeat / (1.0)).ToString("G", ni), //SpecificHeat
                        (elM.ThermalExpansion / (1.0)).ToString("G", ni), //ThermalExpansion
                        (elM.ThermalConductivity / (1.0E-6)).ToString("G", ni), //ThermalConductivity

                        (el.Ecm / (1.0E6)).ToString("G", ni),
                        (el.Fck / (1.0E6)).ToString("G", ni),
                        (el.Fcm / (1.0E6)).ToString("G", ni),
                        (el.Fctm / (1.0E6)).ToString("G", ni),
                        (el.Tck /( 1.0E6)).ToString("G", ni),
                        (el.Fctk_0_05 / (1.0E6)).ToString("G", ni),
                        (el.Fctk_0_95 / (1.0E6)).ToString("G", ni),
                        (el.Nfc / (1.0)).ToString("G", ni),
                        (el.Epsc1d / (1.0E-4)).ToString("G", ni),
                        (el.Epsc2d / (1.0E-4)).ToString("G", ni),
                        (el.StoneDiameter / (1.0E-3)).ToString("G", ni),
                        ((int)el.CementClass).ToString(),
                        ((int)el.AggregateType).ToString(),
                        ((int)el.DiagramType).ToString(),
                        Quotation(el.PlainConcreteDiagram.ToString()),
                        Quotation(el.CalculateDependentValues.ToString())
                    };
                    // The SIA row is appended right after it is built, in the same position as its
                    // header.
                    result.Add(resultData);
                }
                else if (element is IMprlMatConcreteGFRP)
                {
                    // GFRP is tested only after ECEN and SIA, so an element that also implements
                    // one of those is exported through that earlier branch instead.
                    IMprlMaterial elM = element as IMprlMaterial;
                    IMprlMatConcreteGFRP el = element as IMprlMatConcreteGFRP;

                    // Cell for cell, this row has the same content and order as the ECEN row,
                    // using the same member names from the GFRP interface, so it fits the shared
                    // 29-column layout selected for GFRP.
                    List<string> resultData = new List<string>
                    {
                        Quotation(header.Name), //id
                        Quotation(header.UniqueElementId.ToString("B")), //ElementID
                        (elM.E / (1.0E6)).ToString("G", ni), //E
                        (elM.G / (1.0E6)).ToString("G", ni), //G
                        (elM.Poisson / (1.0)).ToString("G", ni), //Poisson
                        (elM.UnitMass / (1.0)).ToString("G", ni), //UnitMass
                        (elM.SpecificHeat / (1.0)).ToString("G", ni), //SpecificHeat
                        (elM.ThermalExpansion / (1.0)).ToString("G", ni), //ThermalExpansion
                        (elM.ThermalConductivity / (1.0E-6)).ToString("G", ni), //ThermalConductivity

                        (el.Ecm / (1.0E6)).ToString("G", ni),
                        (el.Fck / (1.0E6)).ToString("G", ni),
                        (el.Fcm / (1.0E6)).ToString("G", ni),
                        (el.Fctm / (1.0E6)).ToString("G", ni),
                        (el.Fctk_0_05 / (1.0E6)).ToString("G", ni),
                        (el.Fctk_0_95 / (1.0E6)).ToString("G", ni),
                        (el.NFactor / (1.0)).ToString("G", ni),
                        (el.Epsc1 / (1.0E-4)).ToString("G", ni),
                        (el.Epsc2 / (1.0E-4)).ToString("G", ni),
                        (el.Epsc3 / (1.0E-4)).ToString("G", ni),
                        (el.Epscu1 / (1.0E-4)).ToString("G", ni),
                        (el.Epscu2 / (1.0E-4)).ToString("G", ni),
                        (el.Epscu3 / (1.0E-4)).ToString("G", ni),
                        (el.StoneDiameter / (1.0E-3)).ToString("G", ni),
                        ((int)el.CementClass).ToString(),
                        ((int)el.AggregateType).ToString(),
                        ((int)el.DiagramType).ToString(),
                        Quotation(el.PlainConcreteDiagram.ToString()),
                        Quotation(el.SilicaFume.ToString()),
                        Quotation(el.CalculateDependentValues.ToString())
                    };
                    // The GFRP row is appended right after it is built.
                    result.Add(resultData);
                }
                else if (element is IMprlMatConcreteACI)
                {
                    // ACI elements supply only Fc beyond the common material properties.
                    IMprlMaterial elM = element as IMprlMaterial;
                    IMprlMatConcreteACI el = element as IMprlMatConcreteACI;

                    // Ten cells: name, id, seven common properties and Fc divided by 1.0E6. For
                    // example, Fc = 4.0E7 is written "40".
                    List<string> resultData = new List<string>
                    {
                        Quotation(header.Name), //id
                        Quotation(header.UniqueElementId.ToString("B")), //ElementID
                        (elM.E / (1.0E6)).ToString("G", ni), //E
                        (elM.G / (1.0E6)).ToString("G", ni), //G
                        (elM.Poisson / (1.0)).ToString("G", ni), //Poisson
                        (elM.UnitMass / (1.0)).ToString("G", ni), //UnitMass
                        (elM.SpecificHeat / (1.0)).ToString("G", ni), //SpecificHeat
                        (elM.ThermalExpansion / (1.0)).ToString("G", ni), //ThermalExpansion
                        (elM.ThermalConductivity / (1.0E-6)).ToString("G", ni), //ThermalConductivity
                        (el.Fc / (1.0E6)).ToString("G", ni), //Fc  
                    };
                    // The ACI row is appended right after it is built.
                    result.Add(resultData);
                }
                else if (element is IMprlMaterialConcreteCAN)
                {
                    // The CAN branch mirrors ACI but reads Fc from the CAN interface.
                    IMprlMaterial elM = element as IMprlMaterial;
                    IMprlMaterialConcreteCAN el = element as IMprlMaterialConcreteCAN;

                    // Ten cells matching the CAN layout. Fc is scaled by 1.0E6 like every other
                    // stress column.
                    List<string> resultData = new List<string>
                    {
                        Quotation(header.Name), //id
                        Quotation(header.UniqueElementId.ToString("B")), //ElementID
                        (elM.E / (1.0E6)).ToString("G", ni), //E
                        (elM.G / (1.0E6)).ToString("G", ni), //G
                        (elM.Poisson / (1.0)).ToString("G", ni), //Poisson
                        (elM.UnitMass / (1.0)).ToString("G", ni), //UnitMass
                        (elM.SpecificHeat / (1.0)).ToString("G", ni), //SpecificHeat
                        (elM.ThermalExpansion / (1.0)).ToString("G", ni), //ThermalExpansion
                        (elM.ThermalConductivity / (1.0E-6)).ToString("G", ni), //ThermalConductivity
                        (el.Fc / (1.0E6)).ToString("G", ni), //Fc  
                    };
                    // The CAN row is appended right after it is built.
                    result.Add(resultData);
                }
                else if (element is IMprlMaterialConcreteAUS)
                {
                    // The AUS branch also exports only the common properties plus Fc.
                    IMprlMaterial elM = element as IMprlMaterial;
                    IMprlMaterialConcreteAUS el = element as IMprlMaterialConcreteAUS;

                    // Ten cells matching the AUS layout, with the same divisors as the ACI and CAN
                    // rows.
                    List<string> resultData = new List<string>
                    {
                        Quotation(header.Name), //id
                        Quotation(header.UniqueElementId.ToString("B")), //ElementID
                        (elM.E / (1.0E6)).ToString("G", ni), //E
                        (elM.G / (1.0E6)).ToString("G", ni), //G
                        (elM.Poisson / (1.0)).ToString("G", ni), //Poisson
                        (elM.UnitMass / (1.0)).ToString("G", ni), //UnitMass
                        (elM.SpecificHeat / (1.0)).ToString("G", ni), //SpecificHeat
                        (elM.ThermalExpansion / (1.0)).ToString("G", ni), //ThermalExpansion
                        (elM.ThermalConductivity / (1.0E-6)).ToString("G", ni), //ThermalConductivity
                        (el.Fc / (1.0E6)).ToString("G", ni), //Fc  
                    };
                    // The AUS row is appended right after it is built.
                    result.Add(resultData);
                }
                else if (element is IMprlMaterialConcreteRUS)
                {
                    // The RUS branch exports the common properties plus Fck.
                    IMprlMaterial elM = element as IMprlMaterial;
                    IMprlMaterialConcreteRUS el = element as IMprlMaterialConcreteRUS;

                    // Ten cells. The last one is the RUS Fck divided by 1.0E6, which fills the Fck
                    // column of the RUS layout.
                    List<string> resultData = new List<string>
                    {
                        Quotation(header.Name), //id
                        Quotation(header.UniqueElementId.ToString("B")), //ElementID
                        (elM.E / (1.0E6)).ToString("G", ni), //E
                        (elM.G / (1.0E6)).ToString("G", ni), //G
                        (elM.Poisson / (1.0)).ToString("G", ni), //Poisson
                        (elM.UnitMass / (1.0)).ToString("G", ni), //UnitMass
                        (elM.SpecificHeat / (1.0)).ToString("G", ni), //SpecificHeat
                        (elM.ThermalExpansion / (1.0)).ToString("G", ni), //ThermalExpansion
                        (elM.ThermalConductivity / (1.0E-6)).ToString("G", ni), //ThermalConductivity

                        (el.Fck / (1.0E6)).ToString("G", ni), //Fck  
                    };
                    // The RUS row is appended right after it is built.
                    result.Add(resultData);
                }
                else if (element is IMprlMaterialConcreteIND)
                {
                    // The IND branch reads Ecm, Fck and two strains from the IND interface.
                    IMprlMaterial elM = element as IMprlMaterial;
                    IMprlMaterialConcreteIND el = element as IMprlMaterialConcreteIND;

                    // Thirteen cells. The two strain values are divided by 1.0, so they are
                    // written at their stored magnitude, which matches the "-" unit and the
                    // coefficient 1 in the IND layout rows.
                    List<string> resultData = new List<string>
                    {
                        Quotation(header.Name), //id
                        Quotation(header.UniqueElementId.ToString("B")), //ElementID
                        (elM.E / (1.0E6)).ToString("G", ni), //E
                        (elM.G / (1.0E6)).ToString("G", ni), //G
                        (elM.Poisson / (1.0)).ToString("G", ni), //Poisson
                        (elM.UnitMass / (1.0)).ToString("G", ni), //UnitMass
                        (elM.SpecificHeat / (1.0)).ToString("G", ni), //SpecificHeat
                        (elM.ThermalExpansion / (1.0)).ToString("G", ni), //ThermalExpansion
                        (elM.ThermalConductivity / (1.0E-6)).ToString("G", ni), //ThermalConductivity

                        (el.Ecm / (1.0E6)).ToString("G", ni), //Ecm
                        (el.Fck / (1.0E6)).ToString("G", ni), //Fck  
                        (el.Epsc2 / (1.0)).ToString("G", ni),
                        (el.Epscu2 / (1.0)).ToString("G", ni),
                    };
                    // The IND row is appended right after it is built.
                    result.Add(resultData);
                }
                else if (element is IMprlMaterialConcreteHKG)
                {
                    // The HKG branch reads Fcu and Epscu2 from the HKG interface, with the common
                    // properties taken from IMprlMaterial.
                    IMprlMaterial elM = element as IMprlMaterial;
                    IMprlMaterialConcreteHKG el = element as IMprlMaterialConcreteHKG;

                    // Twelve cells, matching the length of the HKG layout. Fcu is divided by 1.0E6
                    // and Epscu2 by 1.0.
                    List<string> resultData = new List<string>
                    {
                        Quotation(header.Name), //id
                        Quotation(header.UniqueElementId.ToString("B")), //ElementID
                        (elM.E / (1.0E6)).ToString("G", ni), //E
                        (elM.G / (1.0E6)).ToString("G", ni), //G
                        (elM.Poisson / (1.0)).ToString("G", ni), //Poisson
                        (elM.UnitMass / (1.0)).ToString("G", ni), //UnitMass
                        (elM.SpecificHeat / (1.0)).ToString("G", ni), //SpecificHeat
                        (elM.ThermalExpansion / (1.0)).ToString("G", ni), //ThermalExpansion
                        (elM.ThermalConductivity / (1.0E-6)).ToString("G", ni), //ThermalConductivity

                        (elM.E / (1.0E6)).ToString("G", ni), //Ecm
                        (el.Fcu / (1.0E6)).ToString("G", ni), //Fcu  
                        (el.Epscu2 / (1.0)).ToString("G", ni),
                    };
                    // The HKG row is appended right after it is built.
                    result.Add(resultData);
                }
                else if (element is MprlElementData)
                {
                    // This is reached only when no typed concrete interface matched, so
                    // property-keyed elements are handled last.
                    var elDat = element as MprlElementData;
                    // Each property-keyed element has its own country code read and parsed here,
                    // which reuses the method-level variable. A text that names no enum member
                    // throws and stops the export, just as for the first element.
                    countryCode = (CountryCode)Enum.Parse(typeof(CountryCode), ReadProperty(elDat.Data, "IMprlMaterial.CountryCode").ToString());

                    // Only the eight country codes tested below produce a row. Any other code
                    // leaves this element out of the result without error.
                    if (countryCode == CountryCode.EUR)
                    {
                        // EUR rows read keys prefixed with the ECEN interface name and apply the
                        // same divisors as the typed ECEN row, filling 29 cells. Each numeric
                        // lookup is cast to Double before dividing. Unlike the typed branch, the
                        // enum and flag columns are the stored values' text passed through
                        // Quotation, not integers.
                        List<string> resultData = new List<string>
                        {
                            Quotation(header.Name), //id
                            Quotation(header.UniqueElementId.ToString("B")), //ElementID
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.E") / (1.0E6)).ToString("G", ni), //E
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.G") / (1.0E6)).ToString("G", ni), //G
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.Poisson") / (1.0)).ToString("G", ni), //Poisson
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.UnitMass") / (1.0)).ToString("G", ni), //UnitMass
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.SpecificHeat") / (1.0)).ToString("G", ni), //SpecificHeat
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalExpansion") / (1.0)).ToString("G", ni), //ThermalExpansion
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalConductivity") / (1.0E-6)).ToString("G", ni), //ThermalConductivity

                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Ecm") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Fck") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Fcm") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Fctm") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Fctk_0_05") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Fctk_0_95") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.NFactor") / (1.0)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Epsc1") / (1.0E-4)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Epsc2") / (1.0E-4)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Epsc3") / (1.0E-4)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Epscu1") / (1.0E-4)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Epscu2") / (1.0E-4)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.Epscu3") / (1.0E-4)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteECEN.StoneDiameter") / (1.0E-3)).ToString("G", ni),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteECEN.CementClass").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteECEN.AggregateType").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteECEN.DiagramType").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteECEN.PlainConcreteDiagram").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteECEN.SilicaFume").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteECEN.CalculateDependentValues").ToString())
                        };
                        // The EUR row is appended right after it is built.
                        result.Add(resultData);
                    }
                    else if (countryCode == CountryCode.CHE)
                    {
                        // CHE rows read keys prefixed with the SIA interface name, with stresses
                        // divided by 1.0E6, strains by 1.0E-4 and stone diameter by 1.0E-3. After
                        // the numbers, six quoted text cells follow, including a SilicaFume
                        // lookup.
                        List<string> resultData = new List<string>
                        {
                            Quotation(header.Name), //id
                            Quotation(header.UniqueElementId.ToString("B")), //ElementID
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.E") / (1.0E6)).ToString("G", ni), //E
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.G") / (1.0E6)).ToString("G", ni), //G
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.Poisson") / (1.0)).ToString("G", ni), //Poisson
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.UnitMass") / (1.0)).ToString("G", ni), //UnitMass
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.SpecificHeat") / (1.0)).ToString("G", ni), //SpecificHeat
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalExpansion") / (1.0)).ToString("G", ni), //ThermalExpansion
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalConductivity") / (1.0E-6)).ToString("G", ni), //ThermalConductivity

                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.Ecm") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.Fck") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.Fcm") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.Fctm") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.Tck") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.Fctk_0_05") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.Fctk_0_95") / (1.0E6)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.Nfc") / (1.0)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.Epsc1d") / (1.0E-4)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.Epsc2d") / (1.0E-4)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.StoneDiameter") / (1.0E-3)).ToString("G", ni),
                            Quotation(ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.CementClass").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.AggregateType").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.DiagramType").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.PlainConcreteDiagram").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.SilicaFume").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMaterialConcreteSIA.CalculateDependentValues").ToString())
                        };
                        // The CHE row is appended right after it is built.
                        result.Add(resultData);
                    }
                    else if (countryCode == CountryCode.USA)
                    {
                        // USA rows read the common keys plus the ACI Fc key, giving ten cells in
                        // the same order as a typed ACI row.
                        List<string> resultData = new List<string>
                        {
                            Quotation(header.Name), //id
                            Quotation(header.UniqueElementId.ToString("B")), //ElementID
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.E") / (1.0E6)).ToString("G", ni), //E
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.G") / (1.0E6)).ToString("G", ni), //G
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.Poisson") / (1.0)).ToString("G", ni), //Poisson
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.UnitMass") / (1.0)).ToString("G", ni), //UnitMass
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.SpecificHeat") / (1.0)).ToString("G", ni), //SpecificHeat
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalExpansion") / (1.0)).ToString("G", ni), //ThermalExpansion
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalConductivity") / (1.0E-6)).ToString("G", ni), //ThermalConductivity
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteACI.Fc") / (1.0E6)).ToString("G", ni), //Fc
                        };
                        // The USA row is appended right after it is built.
                        result.Add(resultData);
                    }
                    else if (countryCode == CountryCode.CAN)
                    {
                        // CAN rows read the common keys plus the CAN Fc key, giving ten cells in
                        // the same order as a typed CAN row.
                        List<string> resultData = new List<string>
                        {
                            Quotation(header.Name), //id
                            Quotation(header.UniqueElementId.ToString("B")), //ElementID
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.E") / (1.0E6)).ToString("G", ni), //E
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.G") / (1.0E6)).ToString("G", ni), //G
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.Poisson") / (1.0)).ToString("G", ni), //Poisson
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.UnitMass") / (1.0)).ToString("G", ni), //UnitMass
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.SpecificHeat") / (1.0)).ToString("G", ni), //SpecificHeat
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalExpansion") / (1.0)).ToString("G", ni), //ThermalExpansion
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalConductivity") / (1.0E-6)).ToString("G", ni), //ThermalConductivity
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteCAN.Fc") / (1.0E6)).ToString("G", ni), //Fc
                        };
                        // The CAN row is appended right after it is built.
                        result.Add(resultData);
                    }
                    else if (countryCode == CountryCode.AUS)
                    {
                        // AUS rows read the common keys plus the AUS Fc key, giving ten cells in
                        // the same order as a typed AUS row.
                        List<string> resultData = new List<string>
                        {
                            Quotation(header.Name), //id
                            Quotation(header.UniqueElementId.ToString("B")), //ElementID
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.E") / (1.0E6)).ToString("G", ni), //E
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.G") / (1.0E6)).ToString("G", ni), //G
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.Poisson") / (1.0)).ToString("G", ni), //Poisson
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.UnitMass") / (1.0)).ToString("G", ni), //UnitMass
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.SpecificHeat") / (1.0)).ToString("G", ni), //SpecificHeat
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalExpansion") / (1.0)).ToString("G", ni), //ThermalExpansion
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalConductivity") / (1.0E-6)).ToString("G", ni), //ThermalConductivity
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteAUS.Fc") / (1.0E6)).ToString("G", ni), //Fc
                        };
                        // The AUS row is appended right after it is built.
                        result.Add(resultData);
                    }
                    else if (countryCode == CountryCode.RUS)
                    {
                        // RUS rows read the common keys plus the RUS Fck key, giving ten cells in
                        // the same order as a typed RUS row.
                        List<string> resultData = new List<string>
                        {
                            Quotation(header.Name), //id
                            Quotation(header.UniqueElementId.ToString("B")), //ElementID
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.E") / (1.0E6)).ToString("G", ni), //E
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.G") / (1.0E6)).ToString("G", ni), //G
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.Poisson") / (1.0)).ToString("G", ni), //Poisson
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.UnitMass") / (1.0)).ToString("G", ni), //UnitMass
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.SpecificHeat") / (1.0)).ToString("G", ni), //SpecificHeat
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalExpansion") / (1.0)).ToString("G", ni), //ThermalExpansion
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalConductivity") / (1.0E-6)).ToString("G", ni), //ThermalConductivity
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteRUS.Fck") / (1.0E6)).ToString("G", ni), //Fck
                        };
                        // The RUS row is appended right after it is built.
                        result.Add(resultData);
                    }
                    else if (countryCode == CountryCode.IND)
                    {
                        // IND rows read Fck from the IND-prefixed key, then Ecm and the two
                        // strains from keys with the GFRP prefix. Here the strains are divided by
                        // 1.0E-4.
                        List<string> resultData = new List<string>
                        {
                            Quotation(header.Name), //id
                            Quotation(header.UniqueElementId.ToString("B")), //ElementID
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.E") / (1.0E6)).ToString("G", ni), //E
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.G") / (1.0E6)).ToString("G", ni), //G
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.Poisson") / (1.0)).ToString("G", ni), //Poisson
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.UnitMass") / (1.0)).ToString("G", ni), //UnitMass
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.SpecificHeat") / (1.0)).ToString("G", ni), //SpecificHeat
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalExpansion") / (1.0)).ToString("G", ni), //ThermalExpansion
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalConductivity") / (1.0E-6)).ToString("G", ni), //ThermalConductivity
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterialConcreteIND.Fck") / (1.0E6)).ToString("G", ni), //Fck                          

                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Ecm") / (1.0E6)).ToString("G", ni), //Ecm
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Epsc2") / (1.0E-4)).ToString("G", ni),
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Epscu2") / (1.0E-4)).ToString("G", ni)
                        };
                        // The IND row is appended right after it is built.
                        result.Add(resultData);
                    }
                    else if (countryCode == CountryCode.CHN)
                    {
                        // CHN rows read every concrete value from keys prefixed with the GFRP
                        // interface name. They fill the same 29 columns as the shared layout that
                        // a CHN first element selects, with the same divisors as the EUR rows.
                        List<string> resultData = new List<string>
                        {
                            Quotation(header.Name), //id
                            Quotation(header.UniqueElementId.ToString("B")), //ElementID
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.E") / (1.0E6)).ToString("G", ni), //E
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.G") / (1.0E6)).ToString("G", ni), //G
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.Poisson") / (1.0)).ToString("G", ni), //Poisson
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.UnitMass") / (1.0)).ToString("G", ni), //UnitMass
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.SpecificHeat") / (1.0)).ToString("G", ni), //SpecificHeat
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalExpansion") / (1.0)).ToString("G", ni), //ThermalExpansion
                            ((Double)ReadProperty(elDat.Data, "IMprlMaterial.ThermalConductivity") / (1.0E-6)).ToString("G", ni), //ThermalConductivity
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Ecm") / (1.0E6)).ToString("G", ni), //Ecm
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Fck") / (1.0E6)).ToString("G", ni), //Fck
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Fcm") / (1.0E6)).ToString("G", ni), //Fcm
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Fctm") / (1.0E6)).ToString("G", ni), //Fctm
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Fctk_0_05") / (1.0E6)).ToString("G", ni), //Fctk_0_05
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Fctk_0_95") / (1.0E6)).ToString("G", ni), //Fctk_0_95
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.NFactor") / (1.0)).ToString("G", ni), //NFactor
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Epsc1") / (1.0E-4)).ToString("G", ni), //Epsc1
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Epsc2") / (1.0E-4)).ToString("G", ni), //Epsc2
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Epsc3") / (1.0E-4)).ToString("G", ni), //Epsc3
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Epscu1") / (1.0E-4)).ToString("G", ni), //Epscu1
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Epscu2") / (1.0E-4)).ToString("G", ni), //Epscu2
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.Epscu3") / (1.0E-4)).ToString("G", ni), //Epscu3
                            ((Double)ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.StoneDiameter") / (1.0E-3)).ToString("G", ni), //StoneDiameter
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.CementClass").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.AggregateType").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.DiagramType").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.PlainConcreteDiagram").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.SilicaFume").ToString()),
                            Quotation(ReadProperty(elDat.Data, "IMprlMatConcreteGFRP.CalculateDependentValues").ToString())
                        };
                        // The CHN row is appended right after it is built.
                        result.Add(resultData);
                    }
                }
            }
            // The table now holds the descriptive rows when a layout matched, the "Data" marker
            // and one row for each element that matched a branch.
            return result;
        }

    }
}
