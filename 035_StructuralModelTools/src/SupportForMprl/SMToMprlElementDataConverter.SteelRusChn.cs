/*
 * Turns a Russian-code or Chinese-code steel material into an MprlElementData container of named
 * property descriptors. Each method first has the shared IMatBaseToMprlData.Convert fill the
 * container with base material data tagged with a country code. It then appends descriptors for
 * the material type, W_A, E_A, F_T, F_C and F_Rd. A standard-description descriptor follows only
 * when the material has a standard. The two methods differ only in the input interface and the
 * country code passed to the base conversion.
 */
using System.Collections.Generic;
using GALVENO;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;

namespace StructuralModelTools.SupportForMprl
{
  public static partial class SMToMprlElementDataConverter
  {
    /// <summary>
    /// Builds a fresh container per call, so nothing is shared between conversions; the result
    /// always has the six steel descriptors after the base data, plus one more when a standard is
    /// set.
    /// </summary>
    private static MprlElementData ConvertMatSteelRUS(GALVENO.StructModel.Libraries.Material.RUS.IMatSteelRUS matSteel)
    {
      MprlElementData divideDataContainer = new MprlElementData();
      // Runs before the steel-specific additions, so every descriptor added below is appended
      // after whatever the base conversion placed in the Descriptors list.
      MaterialConverters.IMatBaseToMprlData.Convert(divideDataContainer, matSteel, CountryCode.RUS);
      List<PropertyDescriptor> descriptors1 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer1 = new PropertyDescriptor();
      divideDataContainer1.Name = SMToMprlPropertyIdContainer.Type;
      // Enum ToString yields the member name, so the stored value is the text "Steel" rather than
      // its numeric value.
      divideDataContainer1.Value = (MaterialType.Steel).ToString();
      // ValueType holds the full CLR type name as text, here "System.String", so readers can tell
      // how to interpret Value.
      divideDataContainer1.ValueType = typeof (string).ToString();
      descriptors1.Add(divideDataContainer1);
      List<PropertyDescriptor> descriptors2 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer2 = new PropertyDescriptor();
      divideDataContainer2.Name = SMToMprlPropertyIdContainer.Lean_W_A;
      // The raw property value goes in unchanged, and its ValueType below is recorded as
      // "System.Double".
      divideDataContainer2.Value = matSteel.W_A;
      divideDataContainer2.ValueType = typeof (double).ToString();
      descriptors2.Add(divideDataContainer2);
      List<PropertyDescriptor> descriptors3 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer3 = new PropertyDescriptor();
      divideDataContainer3.Name = SMToMprlPropertyIdContainer.E_A;
      divideDataContainer3.Value = matSteel.E_A;
      divideDataContainer3.ValueType = typeof (double).ToString();
      descriptors3.Add(divideDataContainer3);
      List<PropertyDescriptor> descriptors4 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer4 = new PropertyDescriptor();
      divideDataContainer4.Name = SMToMprlPropertyIdContainer.F_T;
      divideDataContainer4.Value = matSteel.F_T;
      divideDataContainer4.ValueType = typeof (double).ToString();
      descriptors4.Add(divideDataContainer4);
      List<PropertyDescriptor> descriptors5 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer5 = new PropertyDescriptor();
      divideDataContainer5.Name = SMToMprlPropertyIdContainer.F_C;
      divideDataContainer5.Value = matSteel.F_C;
      divideDataContainer5.ValueType = typeof (double).ToString();
      descriptors5.Add(divideDataContainer5);
      List<PropertyDescriptor> descriptors6 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer6 = new PropertyDescriptor();
      divideDataContainer6.Name = SMToMprlPropertyIdContainer.F_Rd;
      divideDataContainer6.Value = matSteel.F_Rd;
      divideDataContainer6.ValueType = typeof (double).ToString();
      descriptors6.Add(divideDataContainer6);
      // A missing standard produces no Lean_Standard descriptor at all rather than one with a null
      // value, so consumers must handle its absence.
      if (matSteel.Standard != null)
      {
        // The description text, not the standard object itself, is stored, which keeps the
        // descriptor's value a plain string.
        string standardDescr = matSteel.Standard.Descr();
        List<PropertyDescriptor> descriptors8 = divideDataContainer.Descriptors;
        PropertyDescriptor divideDataContainer8 = new PropertyDescriptor();
        divideDataContainer8.Name = SMToMprlPropertyIdContainer.Lean_Standard;
        divideDataContainer8.Value = standardDescr;
        divideDataContainer8.ValueType = typeof (string).ToString();
        descriptors8.Add(divideDataContainer8);
      }
      // The caller receives the filled container; W_A, E_A, F_T, F_C and F_Rd sit after the base
      // data and the Type entry, in that order.
      return divideDataContainer;
    }

    /// <summary>
    /// Mirrors the Russian converter step for step; keep the two in step so both countries produce
    /// the same descriptor set.
    /// </summary>
    private static MprlElementData ConvertMatSteelCHN(GALVENO.StructModel.Libraries.Material.CHN.IMatSteelCHN matSteel)
    {
      MprlElementData divideDataContainer = new MprlElementData();
      // CHN is the only country-specific input here; everything after this call matches the
      // Russian version.
      MaterialConverters.IMatBaseToMprlData.Convert(divideDataContainer, matSteel, CountryCode.CHN);
      List<PropertyDescriptor> descriptors1 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer1 = new PropertyDescriptor();
      // Same Type descriptor as the Russian path, so the material kind reads "Steel" regardless of
      // country.
      divideDataContainer1.Name = SMToMprlPropertyIdContainer.Type;
      divideDataContainer1.Value = (MaterialType.Steel).ToString();
      divideDataContainer1.ValueType = typeof (string).ToString();
      descriptors1.Add(divideDataContainer1);
      List<PropertyDescriptor> descriptors2 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer2 = new PropertyDescriptor();
      divideDataContainer2.Name = SMToMprlPropertyIdContainer.Lean_W_A;
      divideDataContainer2.Value = matSteel.W_A;
      divideDataContainer2.ValueType = typeof (double).ToString();
      descriptors2.Add(divideDataContainer2);
      List<PropertyDescriptor> descriptors3 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer3 = new PropertyDescriptor();
      divideDataContainer3.Name = SMToMprlPropertyIdContainer.E_A;
      divideDataContainer3.Value = matSteel.E_A;
      divideDataContainer3.ValueType = typeof (double).ToString();
      descriptors3.Add(divideDataContainer3);
      List<PropertyDescriptor> descriptors4 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer4 = new PropertyDescriptor();
      divideDataContainer4.Name = SMToMprlPropertyIdContainer.F_T;
      divideDataContainer4.Value = matSteel.F_T;
      divideDataContainer4.ValueType = typeof (double).ToString();
      descriptors4.Add(divideDataContainer4);
      List<PropertyDescriptor> descriptors5 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer5 = new PropertyDescriptor();
      divideDataContainer5.Name = SMToMprlPropertyIdContainer.F_C;
      divideDataContainer5.Value = matSteel.F_C;
      divideDataContainer5.ValueType = typeof (double).ToString();
      descriptors5.Add(divideDataContainer5);
      List<PropertyDescriptor> descriptors6 = divideDataContainer.Descriptors;
      PropertyDescriptor divideDataContainer6 = new PropertyDescriptor();
      divideDataContainer6.Name = SMToMprlPropertyIdContainer.F_Rd;
      divideDataContainer6.Value = matSteel.F_Rd;
      divideDataContainer6.ValueType = typeof (double).ToString();
      descriptors6.Add(divideDataContainer6);
      // As in the Russian path, Lean_Standard is appended only when a standard exists.
      if (matSteel.Standard != null)
      {
        string standardDescr = matSteel.Standard.Descr();
        List<PropertyDescriptor> descriptors8 = divideDataContainer.Descriptors;
        PropertyDescriptor divideDataContainer8 = new PropertyDescriptor();
        divideDataContainer8.Name = SMToMprlPropertyIdContainer.Lean_Standard;
        divideDataContainer8.Value = standardDescr;
        divideDataContainer8.ValueType = typeof (string).ToString();
        descriptors8.Add(divideDataContainer8);
      }
      // Returns the container with base data followed by the steel descriptors, in the same order
      // as the Russian converter.
      return divideDataContainer;
    }
  }
}
