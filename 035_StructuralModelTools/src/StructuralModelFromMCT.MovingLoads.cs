/*
 * Turns MCT tendon property records into prestressing steel materials, copies the imported
 * moving-load load cases into new load cases, and flags moving-load conditions as
 * non-conformities. AddTendonProperty reads the typed section lines and parses the numeric fields
 * with the invariant culture. It takes a base material from mapMaterials, fills a prestress
 * material held in the model's container, and records it in nameProperty and two conversion
 * tables. AddLoadCasesMvl reads the movingLoads list, so that list must be filled first. CheckMvl
 * reads the same list and adds non-conformities to nonConf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel;
using GALVENO.StructModel.Building;
using GALVENO.StructModel.Trans;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel.Geometry;
using MCTConvertor;
using GALVENO.StructModel.Libraries.Material;
using System.Globalization;
using GALVENO.StructModel.Libraries.Prop.Section;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Structure.Prop.Section;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Structure;
using GALVENO.StructModel.Utilities;
using CI.Common;
using CI.Material;

namespace StructuralModelTools
{
  public partial class StructuralModelFromMCT
  {
    /// <summary>
    /// A field that fails to parse is left at 0 and passed on unchanged to the check helpers. Any
    /// exception in one record is logged and that record is skipped, while later records are still
    /// processed.
    /// </summary>
    private void AddTendonProperty(IStructuralModel structuralModel, IList<string> textLines)
    {
      ideaLogger.LogDebug(string.Format("AddTendonProperty: {0}", textLines.Count));

      IList<string> tendonPropertyTexts = FileToStringConvertor.GetListSectionTextType(textLines, "TENDON_PROPERTY_TYPE_BRITISH");
      NumberStyles ns = NumberStyles.Any;
      ISimpleConversionSetID conversionSet = structuralModel.Conversion().GetConversionTable<ISimpleConversionSetID>(typeof(SimpleConversionSetID), ConversionTableNames.ImportedMatPrestressedSteel);
      ISimpleConversionTableString conversionSetTemp = structuralModel.Conversion().GetConversionTable<ISimpleConversionTableString>(typeof(SimpleConversionTableString), "MCTxDCTTendonProperties");
      // id is passed by ref to GetID, so it can advance from one record to the next.
      int id = GetMaterialIndex(conversionSetTemp);
      foreach (string tendonPropertyString in tendonPropertyTexts)
      {
        try
        {
          TendonProperties tf = new TendonProperties(tendonPropertyString, true);
          string Name = tf.TendonId;
          int m = tf.MatIndex;

          GALVENO.StructModel.Libraries.Material.IMaterial material = null;

          // If MaterialId is not numeric, material stays null, and the name, safety factor and
          // citation keep whatever the container element already holds.
          if (int.TryParse(tf.MaterialId, out int materialPosition))
          {
            mapMaterials.TryGetValue(materialPosition, out material);
          }
          double area;
          double.TryParse(tf.Area, ns, CultureInfo.InvariantCulture, out area);
          CheckArea(ref area);
          double diameter;
          double.TryParse(tf.Diameter, ns, CultureInfo.InvariantCulture, out diameter);
          CheckDiameter(ref diameter);
          double charChProofStress;
          double.TryParse(tf.CharChProofStress, ns, CultureInfo.InvariantCulture, out charChProofStress);
          double elasticModulus;
          double.TryParse(tf.ElasticModulus, ns, CultureInfo.InvariantCulture, out elasticModulus);
          ReplaceIfZero(ref elasticModulus);
          double charMaxStress;
          double.TryParse(tf.CharMaxStress, ns, CultureInfo.InvariantCulture, out charMaxStress);
          ReplaceIfZero(ref charMaxStress);
          double maxStress;
          double.TryParse(tf.MaxStress, ns, CultureInfo.InvariantCulture, out maxStress);
          double Ea;
          double.TryParse(tf.Ea, ns, CultureInfo.InvariantCulture, out Ea);
          // A "*" in the design diameter replaces the checked diameter with that of a circle of
          // the same area. For example, an area of 100 gives 2*sqrt(100/π) ≈ 11.28.
          if (tf.DesignDiameter.Contains("*"))
          {
            diameter = 2 * Math.Sqrt(area / Math.PI);
          }
          bool isGrouped;

          int idName = GetID(conversionSetTemp, Name, false, ref id, out isGrouped);

          IMatPrestressSteelECEN prestress = structuralModel.Containers().Get<IMatPrestressSteelECEN>(1, idName) as IMatPrestressSteelECEN;
          prestress.Diameter = diameter;
          prestress.Area = area;
          prestress.Assigned = false;
          prestress.Emodul_Prestressing_Steel = elasticModulus;
          prestress.Characteristic_Max_stress = charMaxStress;

          if (material != null)
          {
            prestress.partial_safety_factor = material.partial_safety_factor;
            prestress.Name = material.Name;
            prestress.citace_zdroje = material.citace_zdroje;
          }
          nameProperty.Add(Name, prestress);

          // Only grouped names go into the temporary table, but every processed record's id goes
          // into conversionSet.
          if (isGrouped)
          {
            conversionSetTemp.AddRecord(Name, prestress.Id);
          }
          conversionSet.AddRecord(prestress.Id);
        }
        catch (Exception e)
        {
          ideaLogger.LogError("Exception at processing materials {0}", e);
        }
      }
    }

    public void AddLoadCasesMvl(IStructuralModel structuralModel)
    {
      // The ids stored in mapLoadCasesMvl are counted up from the container's next index and are
      // not read from mvl.Id.
      int loadCaseMvlId = structuralModel.GetContainer<ILoadCase>().GetNextIndexCounter();

      int i = 0;
      // conversion set containing imported MCT LCs
      ISimpleConversionTableID lcConv = structuralModel.Conversion().GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), ConversionTableNames.ImportedLoadCases);
      // Keys each source load case to its copy, so the second pass can translate references
      // between load cases.
      var mapMovingLcMvl = new Dictionary<ILoadCase, ILoadCase>();
      foreach (ILoadCase lcMvl in movingLoads)
      {
        ILoadCase mvl = structuralModel.LoadCaseFactory().CreateElement();
        mvl.Name = lcMvl.Name;
        mvl.SetLoadType(lcMvl.LoadType());
        mvl.LoadGroup = lcMvl.LoadGroup;
        mvl.Description = lcMvl.Description;
        mapLoadCasesMvl.Add(i, loadCaseMvlId);
        mapMovingLcMvl[lcMvl] = mvl;
        i++;
        loadCaseMvlId++;
        // The copy is recorded under the source name with "_MVL" appended, so "LC1" becomes
        // "LC1_MVL".
        lcConv.AddRecord(mvl.Id, string.Concat(lcMvl.Name, "_MVL"));
      }

      // A second pass is needed because a loading definition can refer to load cases that come
      // later in movingLoads and are not copied yet during the first pass.
      foreach (ILoadCase lcMvl in movingLoads)
      {
        if (lcMvl.LoadType() == LoadCaseType.MovingLoad_LoadCaseType)
        {
          mapMovingLcMvl.TryGetValue(lcMvl, out ILoadCase mvl);
          if (lcMvl.LoadingDefinitionMVL != null)
          {
            mvl.LoadingDefinitionMVL = new List<ILoadCase>();
            foreach (ILoadCase memberLc in lcMvl.LoadingDefinitionMVL)
            {
              // A member that is not in movingLoads gives null, and that null is still added to
              // the list.
              mapMovingLcMvl.TryGetValue(memberLc, out ILoadCase memberMvl);
              mvl.LoadingDefinitionMVL.Add(memberMvl);
            }
          }
        }
      }
    }

    public void CheckMvl(IStructuralModel structuralModel)
    {
      // Moving loads in a model with any 2D member raise one non-conformity. More than 12 moving
      // loads raise another independently, so both can be added.
      if (structuralModel.GetContainer<IMember2D>().Any())
      {
        if (movingLoads.Any())
        {
          AddNonConf(typeof(GALVENO.Services.NonConformity.NoRes2DMvl).Name, "", nonConf);
        }
      }
      if (movingLoads.Count > 12)
      {
        AddNonConf(typeof(GALVENO.Services.NonConformity.ResMvlCount).Name, "", nonConf);
      }
    }
  }
}
