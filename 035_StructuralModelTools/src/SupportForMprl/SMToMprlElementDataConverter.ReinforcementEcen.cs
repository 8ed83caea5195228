using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using System.Collections.Generic;

namespace StructuralModelTools.SupportForMprl
{
    public static partial class SMToMprlElementDataConverter
    {
        // handling for IMatReinforcementECEN

        //! Convert "IMatReinforcementECEN matReinf" to "MprlElementData".
        private static MprlElementData ConvertMatReinforcementECEN(IMatReinforcementECEN matReinf)
        {
            // Builds the flat property list for one ECEN reinforcement material. The order is the
            // common base properties, then the object type, the four strength bounds, and then the
            // grade, fabrication and diagram settings.
            MprlElementData line = new MprlElementData();

            {
                // Must run before any type-specific entry, so that those entries come after the
                // common base properties.
                CreateMprlElementFlatListBase(line, matReinf, GALVENO.CountryCode.ECEN);

                // Each entry gets its target list through this call before adding to it; every
                // block below repeats that step.
                var list2 = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor propDescriptor = new PropertyDescriptor();
                propDescriptor.PropertyId = 0x7943; // Object Type
                // The material type is stored as the enum member's name, for example
                // "Reinforcement". Renaming that member changes the stored text.
                propDescriptor.PropertyValue = MaterialType.Reinforcement.ToString();
                propDescriptor.PropertyType = typeof(string).GetPrecisionName();
                list2.Add(propDescriptor);

                List<PropertyDescriptor> list4 = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor propDescriptor3 = new PropertyDescriptor();
                propDescriptor3.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfYieldRangeLowIMatReinforcementECEN;
                // The strength bounds keep their numeric value, so PropertyType has to name double
                // to match. The settings further down store text instead.
                propDescriptor3.PropertyValue = matReinf.MinimumFyk();
                propDescriptor3.PropertyType = typeof(double).GetPrecisionName();
                list4.Add(propDescriptor3);

                List<PropertyDescriptor> list5 = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor propDescriptor4 = new PropertyDescriptor();
                propDescriptor4.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfYieldRangeHighIMatReinforcementECEN;
                propDescriptor4.PropertyValue = matReinf.MaximumFyk();
                propDescriptor4.PropertyType = typeof(double).GetPrecisionName();
                list5.Add(propDescriptor4);

                List<PropertyDescriptor> list6 = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor propDescriptor5 = new PropertyDescriptor();
                propDescriptor5.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfTensileStrengthLowIMatReinforcementECEN;
                propDescriptor5.PropertyValue = matReinf.MinimumFtk();
                propDescriptor5.PropertyType = typeof(double).GetPrecisionName();
                list6.Add(propDescriptor5);

                List<PropertyDescriptor> list7 = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor propDescriptor6 = new PropertyDescriptor();
                propDescriptor6.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfTensileStrengthHighIMatReinforcementECEN;
                propDescriptor6.PropertyValue = matReinf.MaximumFtk();
                propDescriptor6.PropertyType = typeof(double).GetPrecisionName();
                list7.Add(propDescriptor6);

                List<PropertyDescriptor> list10 = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor propDescriptor9 = new PropertyDescriptor();
                propDescriptor9.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfIssecondaryReinforcementIMatReinforcementECEN;
                // Stored as the result of ToString with a string type tag, so the entry holds text
                // rather than the value's own type.
                propDescriptor9.PropertyValue = matReinf.Issecondaryreinforcement().ToString();
                propDescriptor9.PropertyType = typeof(string).GetPrecisionName();
                list10.Add(propDescriptor9);

                List<PropertyDescriptor> list11 = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor propDescriptor10 = new PropertyDescriptor();
                propDescriptor10.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfISClimate1IMatReinforcementECEN;
                propDescriptor10.PropertyValue = matReinf.ISClimate1().ToString();
                propDescriptor10.PropertyType = typeof(string).GetPrecisionName();
                list11.Add(propDescriptor10);

                List<PropertyDescriptor> list13 = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor propDescriptor12 = new PropertyDescriptor();
                propDescriptor12.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfAnchorageAndLappingSpecIMatReinforcementECEN;
                ReinfFabrication fabrication = matReinf.AnchorageAndLappingSpec();
                // An enum value that is not a defined member prints as its number. The stored text
                // is then a digit string, not a member name.
                propDescriptor12.PropertyValue = fabrication.ToString();
                propDescriptor12.PropertyType = typeof(string).GetPrecisionName();
                list13.Add(propDescriptor12);

                List<PropertyDescriptor> list14 = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor propDescriptor13 = new PropertyDescriptor();
                propDescriptor13.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfDiagramTypeIMatReinforcementECEN;
                ReinfDiagramType diagramType = matReinf.DiagramType();
                propDescriptor13.PropertyValue = diagramType.ToString();
                propDescriptor13.PropertyType = typeof(string).GetPrecisionName();
                list14.Add(propDescriptor13);

                List<PropertyDescriptor> list15 = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor propDescriptor15 = new PropertyDescriptor();
                propDescriptor15.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfTensileStressPlatoTypeIMatReinforcementECEN;
                propDescriptor15.PropertyValue = matReinf.TensileStressPlatoType().ToString();
                propDescriptor15.PropertyType = typeof(string).GetPrecisionName();
                list15.Add(propDescriptor15);

                return line;
            }
        }
    }
}
