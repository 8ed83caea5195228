/*
 * Converts an ECEN reinforcement material into a single MprlElementData record. The converter
 * first fills the record's base data through CreateMprlElementFlatListBase, then appends a fixed
 * series of properties: an object-type marker, the low and high yield and tensile strength values,
 * and several flags and specification choices. Each property goes into the list returned by a
 * fresh call to InsertTypeOfObjectAsFirst on the same record, as a PropertyDescriptor carrying an
 * id, a value and a type name from GetPrecisionName. Strength values are stored as doubles, and
 * all other values as their string forms.
 */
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
            // The record starts empty and is filled in place by every later step, so the same
            // instance is what the method returns.
            MprlElementData line = new MprlElementData();

            {
                // Runs before any descriptor is added, passing the ECEN country code explicitly
                // rather than reading it from the material.
                CreateMprlElementFlatListBase(line, matReinf, GALVENO.CountryCode.ECEN);

                // Each property block asks InsertTypeOfObjectAsFirst for its own list and adds
                // exactly one descriptor to it, so the descriptors appear in the order of these
                // blocks.
                var objectTypeList = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor objectTypeDescriptor = new PropertyDescriptor();
                // Unlike every other descriptor here, this id is a literal rather than a
                // PropertyCodes value, so a change to PropertyCodes does not reach it.
                objectTypeDescriptor.PropertyId = 0x7943; // Object Type
                objectTypeDescriptor.PropertyValue = MaterialType.Reinforcement.ToString();
                // The type name is taken from the CLR type of the stored value, so it must change
                // together with the value if the value's form changes.
                objectTypeDescriptor.PropertyType = typeof(string).GetPrecisionName();
                objectTypeList.Add(objectTypeDescriptor);

                List<PropertyDescriptor> yieldLowList = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor yieldLowDescriptor = new PropertyDescriptor();
                yieldLowDescriptor.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfYieldRangeLowIMatReinforcementECEN;
                // The strength values are stored as the raw results of the material's methods,
                // with a double type tag and no text conversion.
                yieldLowDescriptor.PropertyValue = matReinf.MinimumFyk();
                yieldLowDescriptor.PropertyType = typeof(double).GetPrecisionName();
                yieldLowList.Add(yieldLowDescriptor);

                List<PropertyDescriptor> yieldHighList = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor yieldHighDescriptor = new PropertyDescriptor();
                yieldHighDescriptor.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfYieldRangeHighIMatReinforcementECEN;
                // The high yield value comes from MaximumFyk, paired with MinimumFyk above, so the
                // two descriptors together carry the yield range.
                yieldHighDescriptor.PropertyValue = matReinf.MaximumFyk();
                yieldHighDescriptor.PropertyType = typeof(double).GetPrecisionName();
                yieldHighList.Add(yieldHighDescriptor);

                List<PropertyDescriptor> tensileLowList = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor tensileLowDescriptor = new PropertyDescriptor();
                tensileLowDescriptor.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfTensileStrengthLowIMatReinforcementECEN;
                // Tensile strength is exported as a low and high pair in the same way as yield,
                // using MinimumFtk and MaximumFtk.
                tensileLowDescriptor.PropertyValue = matReinf.MinimumFtk();
                tensileLowDescriptor.PropertyType = typeof(double).GetPrecisionName();
                tensileLowList.Add(tensileLowDescriptor);

                List<PropertyDescriptor> tensileHighList = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor tensileHighDescriptor = new PropertyDescriptor();
                tensileHighDescriptor.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfTensileStrengthHighIMatReinforcementECEN;
                tensileHighDescriptor.PropertyValue = matReinf.MaximumFtk();
                tensileHighDescriptor.PropertyType = typeof(double).GetPrecisionName();
                tensileHighList.Add(tensileHighDescriptor);

                List<PropertyDescriptor> secondaryList = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor secondaryDescriptor = new PropertyDescriptor();
                secondaryDescriptor.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfIssecondaryReinforcementIMatReinforcementECEN;
                // From this block on, each value is stored as the text from ToString with a string
                // type tag, unlike the numeric properties above.
                secondaryDescriptor.PropertyValue = matReinf.Issecondaryreinforcement().ToString();
                secondaryDescriptor.PropertyType = typeof(string).GetPrecisionName();
                secondaryList.Add(secondaryDescriptor);

                List<PropertyDescriptor> climateList = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor climateDescriptor = new PropertyDescriptor();
                climateDescriptor.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfISClimate1IMatReinforcementECEN;
                // The ISClimate1 result is stored as text under its own property code.
                climateDescriptor.PropertyValue = matReinf.ISClimate1().ToString();
                climateDescriptor.PropertyType = typeof(string).GetPrecisionName();
                climateList.Add(climateDescriptor);

                List<PropertyDescriptor> fabricationList = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor fabricationDescriptor = new PropertyDescriptor();
                fabricationDescriptor.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfAnchorageAndLappingSpecIMatReinforcementECEN;
                // The fabrication setting is read into a local of type ReinfFabrication and then
                // stored as its text form.
                ReinfFabrication fabrication = matReinf.AnchorageAndLappingSpec();
                fabricationDescriptor.PropertyValue = fabrication.ToString();
                fabricationDescriptor.PropertyType = typeof(string).GetPrecisionName();
                fabricationList.Add(fabricationDescriptor);

                List<PropertyDescriptor> diagramTypeList = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor diagramTypeDescriptor = new PropertyDescriptor();
                diagramTypeDescriptor.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfDiagramTypeIMatReinforcementECEN;
                // The diagram type follows the same pattern: it is read as a ReinfDiagramType and
                // stored as text.
                ReinfDiagramType diagramType = matReinf.DiagramType();
                diagramTypeDescriptor.PropertyValue = diagramType.ToString();
                diagramTypeDescriptor.PropertyType = typeof(string).GetPrecisionName();
                diagramTypeList.Add(diagramTypeDescriptor);

                List<PropertyDescriptor> platoTypeList = SMToMprlElementDataConverter.InsertTypeOfObjectAsFirst(line);
                PropertyDescriptor platoTypeDescriptor = new PropertyDescriptor();
                platoTypeDescriptor.PropertyId = (long)PropertyCodes.StructModelObjectMatReinfTensileStressPlatoTypeIMatReinforcementECEN;
                // The last property added; its value is converted to text directly, without a
                // typed local.
                platoTypeDescriptor.PropertyValue = matReinf.TensileStressPlatoType().ToString();
                platoTypeDescriptor.PropertyType = typeof(string).GetPrecisionName();
                platoTypeList.Add(platoTypeDescriptor);

                // The returned record holds the base data plus the nine descriptors added above.
                return line;
            }
        }
    }
}
