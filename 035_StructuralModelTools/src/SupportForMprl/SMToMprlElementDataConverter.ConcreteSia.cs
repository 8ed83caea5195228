/*
 * Turns an SIA concrete material into an MprlElementData record whose Properties list describes
 * the material as a flat sequence of typed values. ConvertMatConSIAAndFillMprlElementData fills
 * the record first, passing the SIA country code, and then this method appends one
 * PropertyDescriptor per material field. Each descriptor holds the value in ValueObject and the
 * CLR full type name of that value in PropType, which tells a reader how to interpret the value.
 * The appended order follows the block order, so moving or inserting a block shifts the position
 * of every later descriptor.
 */
namespace StructuralModelTools.SupportForMprl
{
    using GALVENO;
    using GALVENO.StructModel.Libraries.Material.SIA;
    using SyneLin.MprlModel;
    using SyneLin.MprlModel.DataContract;
    using System.Collections.Generic;

    public static partial class SMToMprlElementDataConverter
    {
        /// <summary>
        /// This method is private, so it is called only from within SMToMprlElementDataConverter.
        /// matConc must not be null, because its members are read without a check.
        /// </summary>
        private static MprlElementData ConvertMatConcreteSIA(IMatConcreteSIA matConc)
        {
            MprlElementData result = new MprlElementData();
            // The shared filler runs before any descriptor is added, so anything it puts into
            // result.Properties comes ahead of the material entries below.
            ConvertMatConSIAAndFillMprlElementData(result, matConc, CountryCode.SIA);
            // Each block reads result.Properties again and appends one descriptor to it. The
            // separate local names do not create separate lists as long as Properties returns the
            // same list each time.
            List<PropertyDescriptor> firstCategory = result.Properties;

            PropertyDescriptor matNameProp = new PropertyDescriptor();
            matNameProp.Name = "";
            // The first material entry is the material kind, stored as the enum member's name
            // through ToString rather than as the enum value. That is why its PropType is string.
            matNameProp.ValueObject = MaterialType.Concrete.ToString();
            // PropType holds the full CLR name, here "System.String". The numeric entries below
            // record "System.Double" and the two flags record "System.Boolean".
            matNameProp.PropType = typeof(string).FullName;
            firstCategory.Add(matNameProp);

            List<PropertyDescriptor> secondCategory = result.Properties;
            PropertyDescriptor eProp = new PropertyDescriptor();
            eProp.Name = "";
            eProp.ValueObject = matConc.E;
            eProp.PropType = typeof(double).FullName;
            secondCategory.Add(eProp);

            List<PropertyDescriptor> thirdCategory = result.Properties;
            PropertyDescriptor e28 = new PropertyDescriptor();
            e28.Name = "";
            e28.ValueObject = matConc.E28;
            e28.PropType = typeof(double).FullName;
            thirdCategory.Add(e28);

            List<PropertyDescriptor> forthCategory = result.Properties;
            PropertyDescriptor fck = new PropertyDescriptor();
            fck.Name = "";
            // FckCubeK and FckCyliderK go in as two consecutive double entries, with FckCubeK
            // first.
            fck.ValueObject = matConc.FckCubeK;
            fck.PropType = typeof(double).FullName;
            forthCategory.Add(fck);

            List<PropertyDescriptor> fiveCategory = result.Properties;
            PropertyDescriptor fcyliderK = new PropertyDescriptor();
            fcyliderK.Name = "";
            fcyliderK.ValueObject = matConc.FckCyliderK;
            fcyliderK.PropType = typeof(double).FullName;
            fiveCategory.Add(fcyliderK);

            List<PropertyDescriptor> sixCategory = result.Properties;
            PropertyDescriptor fctmK = new PropertyDescriptor();
            fctmK.Name = "";
            fctmK.ValueObject = matConc.FctmK;
            fctmK.PropType = typeof(double).FullName;
            sixCategory.Add(fctmK);

            List<PropertyDescriptor> sevenCategory = result.Properties;
            PropertyDescriptor fctkDown = new PropertyDescriptor();
            fctkDown.Name = "";
            // FctkDownK is appended directly before FctkUpK. Swapping these blocks would swap
            // their positions in the list.
            fctkDown.ValueObject = matConc.FctkDownK;
            fctkDown.PropType = typeof(double).FullName;
            sevenCategory.Add(fctkDown);

            List<PropertyDescriptor> eightCategory = result.Properties;
            PropertyDescriptor fctkUp = new PropertyDescriptor();
            fctkUp.Name = "";
            fctkUp.ValueObject = matConc.FctkUpK;
            fctkUp.PropType = typeof(double).FullName;
            eightCategory.Add(fctkUp);

            List<PropertyDescriptor> nineCategory = result.Properties;
            PropertyDescriptor fctmfl = new PropertyDescriptor();
            fctmfl.Name = "";
            fctmfl.ValueObject = matConc.FctmflK;
            fctmfl.PropType = typeof(double).FullName;
            nineCategory.Add(fctmfl);

            List<PropertyDescriptor> tenCategory = result.Properties;
            PropertyDescriptor fcd = new PropertyDescriptor();
            fcd.Name = "";
            fcd.ValueObject = matConc.Fcd;
            fcd.PropType = typeof(double).FullName;
            tenCategory.Add(fcd);

            List<PropertyDescriptor> elevenCategory = result.Properties;
            PropertyDescriptor fctd = new PropertyDescriptor();
            fctd.Name = "";
            fctd.ValueObject = matConc.Fctd;
            fctd.PropType = typeof(double).FullName;
            elevenCategory.Add(fctd);

            List<PropertyDescriptor> twelveCategory = result.Properties;
            PropertyDescriptor tauCd = new PropertyDescriptor();
            tauCd.Name = "";
            tauCd.ValueObject = matConc.TauCd;
            tauCd.PropType = typeof(double).FullName;
            twelveCategory.Add(tauCd);

            List<PropertyDescriptor> thirteenCategory = result.Properties;
            PropertyDescriptor name = new PropertyDescriptor();
            name.Name = "";
            // Name, Id and Description are all turned into text with ToString. So Id lands as a
            // string entry whatever its own type is, and PropType says string for all three.
            name.ValueObject = matConc.Name.ToString();
            name.PropType = typeof(string).FullName;
            thirteenCategory.Add(name);

            List<PropertyDescriptor> fourteenCategory = result.Properties;
            PropertyDescriptor id = new PropertyDescriptor();
            id.Name = "";
            id.ValueObject = matConc.Id.ToString();
            id.PropType = typeof(string).FullName;
            fourteenCategory.Add(id);

            List<PropertyDescriptor> fifteenCategory = result.Properties;
            PropertyDescriptor description = new PropertyDescriptor();
            description.Name = "";
            description.ValueObject = matConc.Description.ToString();
            description.PropType = typeof(string).FullName;
            fifteenCategory.Add(description);

            List<PropertyDescriptor> sixteenCategory = result.Properties;
            PropertyDescriptor modified = new PropertyDescriptor();
            modified.Name = "";
            // The two flags keep their bool values without conversion, unlike Id. They are the
            // last entries appended before result is returned.
            modified.ValueObject = matConc.Modified;
            modified.PropType = typeof(bool).FullName;
            sixteenCategory.Add(modified);

            List<PropertyDescriptor> seventeenCategory = result.Properties;
            PropertyDescriptor isReferenced = new PropertyDescriptor();
            isReferenced.Name = "";
            isReferenced.ValueObject = matConc.IsReferenced;
            isReferenced.PropType = typeof(bool).FullName;
            seventeenCategory.Add(isReferenced);
            return result;
        }
    }
}
