/*
 * Reads the materials, the inner lines and holes of 2D elements, and the cross-sections of an XML
 * model into an IStructuralModel. The methods share class state: defFile supplies option overrides
 * and definitions, importOperations does the material import, and maps filled elsewhere link XML
 * ids to model objects. Inner lines and holes are attached only to 2D elements already present in
 * mapElement2D, so those elements must be loaded before these methods run. AddCrossSections hands
 * mapCrossSections and mapMaterials to AddCrossSection and then applies any reinforcement
 * replacements it reports.
 */
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using CI.Material;
using GALVENO.StructModel;
using GALVENO.StructModel.Components;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace StructuralModelTools
{
  public partial class StructuralModelFromXML
  {
    /// <summary>
    /// Imports every root-level Materials element of the CSA A23.3-04 concrete type and fails if
    /// there are none, so at least one concrete material is guaranteed after a successful call.
    /// </summary>
    private void AddMaterials(XNamespace ns, XElement root, IStructuralModel structuralModel)
    {
      bool materialFound = false;
      // The filter compares the enum member's name as text, so the XML Type value must match that
      // name exactly, including case.
      string concreteType = Enum.GetName(typeof(GALVENO.Material.ConcreteType), GALVENO.Material.ConcreteType.CSA_A23_3__04);
      // An element with no Type child casts to null, never equals the name, and is skipped.
      foreach (var materialElement in root
         .Elements(ns + "Materials").Where(x => (string)x.Element(ns + "Type") == concreteType))
      {
          importOperations.AddMaterial(ns, materialElement, defFile, structuralModel);
          materialFound = true;        
      }

      // Materials of other types do not count, so a file holding only those still throws here.
      if (!materialFound)
      {
        throw new Exception(string.Format(Localization.Phrases.ConcreteMaterialNotFound));
      }
    }

    /// <summary>
    /// Add inner polyline of 2D element
    /// </summary>
    private void AddInnerLines(XNamespace ns, XElement root, IStructuralModel structuralModel)
    {
      // With no inner-line model in the file, nothing is read and no error is raised.
      XElement model = GetFileModel(ns, root, Def.ModelInnerLines);
      if (model != null)
      {
        // These values are child element names, not data: the first names the geometry child and
        // the second names the child that links to the 2D element.
        string directionForX = GetStringValue(ns, model, Def.DirForX, Def.NodeRes, "", true);
        string directionForXOppos = GetStringValue(ns, model, Def.DirForXOppos, Def.NodeRes, "", true);
        string cross = Def.CrossHalf;
        string el = Def.EL;

        //< recalculate direction thickness and reinf. options if defined
        XElement modOpts = defFile.Elements(ns + Def.ModOptions).FirstOrDefault(x => (string)x.Element(Def.El) == Def.ModelInnerLines);
        // Options come from the definition file, not from the model file; when no entry for inner
        // lines exists, the defaults above are used unchanged.
        if (modOpts != null)
        {
          string sectionThicknessHalf = CrossSectionThicknessDirectionEnum.half.ToString();
          string sectionThicknessWhole = CrossSectionThicknessDirectionEnum.fullWidth.ToString();
          string reinfHalf = CrossSectionReinforcementDirectionEnum.half.ToString();
          string reinfWhole = CrossSectionReinforcementDirectionEnum.fullWidth.ToString();

          directionForX = GetOptionValue(directionForX, ns, modOpts, Def.DirForX, sectionThicknessHalf, sectionThicknessWhole, reinfHalf, true);
          directionForXOppos = GetOptionValue(directionForXOppos, ns, modOpts, Def.DirForXOppos, sectionThicknessHalf, reinfWhole, reinfHalf, true);
          el = GetOptionValue(el, ns, modOpts, Def.El, "", "", "", true);
          cross = GetOptionValue(cross, ns, modOpts, Def.Cross, "", "", "", true);
        }

        // Each PolyLines entry is one inner line whose geometry and link live in the two children
        // named above.
        foreach (XElement innerLine in model.Elements(ns + Def.PolyLines))
        {
          XElement geometry = innerLine.Element(ns + directionForX);
          if (geometry == null)
          {
            continue;
          }
          // The id is read only after the geometry child is found, so an entry without geometry is
          // skipped before its id is looked at.
          int polyLineId = GetIntValue(innerLine, Def.Id); // Stand alone InnerLine Id
          IList<XmlLine> geomArrInner = GetOpenSections(ns, geometry, cross, el, structuralModel);
          // The final false argument selects inner-line handling, and the holes method passes true
          // here.
          IPolyLine3D geomXMLInner = GetInnerPolyLine(geomArrInner,
          (GALVENO.StructModel.Settings.SlabSectionType)structuralModel.ActiveSettingContainer.ActiveSection, false);
          // The polyline is registered under its own id before the link is checked, so it is kept
          // even when no 2D element accepts it.
          mapPolyLine.Add(polyLineId, geomXMLInner);

          XElement links = innerLine.Element(ns + directionForXOppos);
          // The link's ID is the key of the target 2D element in mapElement2D.
          int existingelemID = GetIntValue(links, Def.ID);
          GALVENO.StructModel.Structure.IElement2D el2d = null;
          // An id missing from the map, or mapped to null, leaves the line unattached without an
          // error.
          if (mapElement2D.TryGetValue(existingelemID, out el2d))
          {
            if (el2d == null)
            {
              continue;
            }          
            // add inner line to region
            el2d.InnerLines.Add(geomXMLInner);
          } // existingelemID
        } // " innerLine
      } // model
    }

    /// <summary>
    /// Add holes of 2D element
    /// </summary>
    private void AddHoles2D(XNamespace ns, XElement root, IStructuralModel structuralModel)
    {
      // Holes follow the same path as inner lines, but with the holes model, the holes option
      // entry and the hole flag, and they are not registered in mapPolyLine.
      XElement model = GetFileModel(ns, root, Def.ModelHoles);
      if (model != null)
      {
        string directionForX = GetStringValue(ns, model, Def.DirForX, Def.NodeRes, "", true);
        string directionForXOppos = GetStringValue(ns, model, Def.DirForXOppos, Def.NodeRes, "", true);
        string cross = Def.CrossHalf;
        string el = Def.EL;

        //< recalculate direction thickness and reinf. options if defined
        XElement modOpts = defFile.Elements(ns + Def.ModOptions).FirstOrDefault(x => (string)x.Element(Def.El) == Def.ModelHoles);
        if (modOpts != null)
        {
          // Both thickness values here are fullWidth, unlike the inner-line case, which starts
          // from half.
          string sectionThickness = CrossSectionThicknessDirectionEnum.fullWidth.ToString();
          string sectionThicknessWhole = CrossSectionThicknessDirectionEnum.fullWidth.ToString();
          string reinfHalf = CrossSectionReinforcementDirectionEnum.half.ToString();
          string reinfWhole = CrossSectionReinforcementDirectionEnum.fullWidth.ToString();

          directionForX = GetOptionValue(directionForX, ns, modOpts, Def.DirForX, sectionThickness, sectionThicknessWhole, reinfHalf, true);
          directionForXOppos = GetOptionValue(directionForXOppos, ns, modOpts, Def.DirForXOppos, sectionThickness, reinfWhole, reinfHalf, true);
          el = GetOptionValue(el, ns, modOpts, Def.El, "", "", "", true);
          cross = GetOptionValue(cross, ns, modOpts, Def.Cross, "", "", "", true);
        }

        foreach (XElement innerLine in model.Elements(ns + Def.PolyLines))
        {
          XElement geometry = innerLine.Element(ns + directionForX);
          if (geometry == null)
          {
            continue;
          }
          IList<XmlLine> geomArrInner = GetOpenSections(ns, geometry, cross, el, structuralModel);
          // Passing true asks for the hole form of the polyline from the same open sections.
          IPolyLine3D geomXMLInner = GetInnerPolyLine(geomArrInner,
          (GALVENO.StructModel.Settings.SlabSectionType)structuralModel.ActiveSettingContainer.ActiveSection, true);

          XElement links = innerLine.Element(ns + directionForXOppos);
          int element2DId = GetIntValue(links, Def.ID);
          GALVENO.StructModel.Structure.IElement2D el2d = null;
          // As with inner lines, an unknown or null target element means the hole is dropped.
          if (mapElement2D.TryGetValue(element2DId, out el2d))
          {
            if (el2d == null)
            {
              continue;
            }        
            // add hole to 2D element
            el2d.Holes.Add(geomXMLInner);
          } // existingelemID
        } // " innerLine
      } // model
    }

    /// <summary>
    /// The callback is passed through to AddCrossSection unchanged, which uses it to recalculate
    /// general cross-sections with their fibre settings.
    /// </summary>
    private void AddCrossSections(XNamespace ns, XElement root, IStructuralModel structuralModel,
      Func<ICrossSection, IDictionary<int, IList<FibreSettings>>, bool> recalculateGeneralCrossSection)
    {
      // Both a null and an empty collection end the method with nothing imported.
      IList<XElement> xCrossSections = GetCollectionElements(ns, root, Def.CrossSections);
      if (xCrossSections != null)
      {
        if (xCrossSections.Count > 0)
        {
          foreach (XElement xCrossSection in xCrossSections)
          {
            if (xCrossSection != null)
            {
              GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory = structuralModel.CssFactory;
              GALVENO.StructModel.Libraries.Material.IMaterialFactory materialFactory = structuralModel.MaterialFactory;
              // These fixed type names are handed to AddCrossSection as the material types for
              // concrete, reinforcement, pretensioned and post-tensioned tendons, and hardening.
              string materialConcreteType = Def.EnumConcreteType.CSA_A23_3__04.ToString();
              string materialReinfType = Def.StrainProportional;
              string materialPretentionedType = Def.StrainRelaxationProportional;
              string materialPostTTendonsType = Def.StrainRelaxationProportional;
              string materialMadyasHardening = Def.PerfectlyPlastic;

              // Each cross-section works on its own copy of the conversion tables, from which the
              // section and load-case ID tables are taken.
              GALVENO.StructModel.Conversion.IStructuralModelConversionTables tables = structuralModel.Conversion.GetCopy();
              GALVENO.StructModel.Conversion.ISimpleConversionTableID sectionTable =
                       tables.GetConversionTable<ISimpleConversionTableID>(typeof(GALVENO.StructModel.Conversion.SimpleConversionTableID), Def.TableSection);
              GALVENO.StructModel.Conversion.ISimpleConversionTableID aCaseTable =
      tables.GetConversionTable<ISimpleConversionTableID>(typeof(GALVENO.StructModel.Conversion.SimpleConversionTableID), Def.TableLActionsCase);
              bool isDevelopMode = importOperations.IsDevelopMode();

              // AddCrossSection fills this map with a key string and the Guids whose reinforcement
              // must be replaced after the section is read.
              Dictionary<string, IList<Guid>> replaceForGuidCs = new Dictionary<string, IList<Guid>>();

              // Provedu nacteni tvaru prurezu. 
              AddCrossSection(defFile, ns, xCrossSection, sectionTable, aCaseTable, cssFactory, mapCrossSections, materialFactory, mapMaterials, 
                materialConcreteType, materialPretentionedType, materialPostTTendonsType, materialMadyasHardening, recalculateGeneralCrossSection, replaceForGuidCs, isDevelopMode, materialReinfType);

              // Every listed Guid is replaced using its key; an empty map skips this step.
              if(replaceForGuidCs.Count > 0)
              {                
                foreach (var guid in replaceForGuidCs)
                {
                  foreach(var cs in guid.Value)
                    ReplaceReinforcementByNew(cs, guid.Key);
                }
                
              }
              // The table copy is disposed only after the section is read and its replacements
              // applied.
              tables.Dispose();
            }
          }
        }
      }
    }
  }
}
