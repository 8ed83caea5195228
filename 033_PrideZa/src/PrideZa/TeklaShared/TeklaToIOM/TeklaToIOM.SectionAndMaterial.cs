/*
 * Converts a Tekla beam's profile and material into SyneLin OpenModel cross-section and material
 * objects. GetCrossSection reads the profile's catalog parameters into a hashtable, resolves the
 * material through GetMaterial2, and then hands both to a shape-specific builder chosen by profile
 * type. GetMaterial2 checks materialCache first, then the model's steel, concrete and
 * reinforcement lists, and only then creates a new material through ResolveMaterial. The instance
 * counters sectionIndex and materialCounter supply new Ids. When ConversionDictionary is set, it
 * replaces the section Id computed here.
 */
namespace PrideZa.TeklaShared.TeklaToIOM
{
  using SyneLin.OpenModel;
  using SyneLin.OpenModel.Connection;
  using SyneLin.OpenModel.CrossSection;
  using SyneLin.OpenModel.Geometry3D;
  using SyneLin.OpenModel.Material;
  using SyneLin.OpenModel.Model;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Dynamic;
  using System.Linq;
  using System.Windows.Media.Media3D;
  using Tekla.Structures.Model;

  public partial class TeklaToIOM
  {
    /// <summary>
    /// Creates a Cross Section object
    /// </summary>
    /// <param name="openStructModel">The SyneLin openModel</param>
    /// <param name="beam">The Tekla beam</param>
    /// <returns>a cross section</returns>
    public SyneLin.OpenModel.CrossSection.CrossSection GetCrossSection(
        SyneLin.OpenModel.OpenModel openStructModel,
        global::Tekla.Structures.Model.Beam beam)
    {
      // Stays null until a switch branch assigns it; every non-throwing branch below assigns it.
      SyneLin.OpenModel.CrossSection.CrossSection crossSection = null;
      string profileName = beam.Profile.ProfileString;
      // The library catalog item is filled by Select, and its ProfileType drives the dispatch
      // below; a name not in the library leaves the type to be handled by the PROFILE_UNKNOWN
      // branch.
      global::Tekla.Structures.Catalogs.LibraryProfileItem item = new global::Tekla.Structures.Catalogs.LibraryProfileItem();
      var isProfileCatalog = item.Select(profileName);
      Hashtable hashtable = new Hashtable();
      // Collects catalog parameters keyed by property so builders can look them up by name.
      // Hashtable.Add throws on a duplicate key, so a repeated property is assigned instead, and
      // the last value read wins. For example, two entries for one property with values 10 and 12
      // leave 12 in the table.
      foreach (var param in item.GetParameterList())
      {
        var p = (global::Tekla.Structures.Catalogs.ProfileItemParameter)param;
        if (hashtable.Contains(p.Property))
        {
          hashtable[p.Property] = p.Value;
        }
        else
        {
          hashtable.Add(p.Property, p.Value);
        }
      }

      // The material is resolved before dispatch because every builder and every fallback section
      // needs it as a reference.
      var material = this.GetMaterial2(openStructModel, beam.Material);
      // These start at zero because C# requires a ref argument to be definitely assigned before
      // the call; each builder receives them by reference.
      double valueX = 0d;
      double valueY = 0d;
      // Each catalog profile type maps to one dedicated builder that receives the catalog item,
      // the parameter table and the material. Types with no case here throw at the default branch.
      switch (item.ProfileType)
      {
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_I:
          crossSection = this.CreateTypedSection(item, hashtable, material, ref valueX, ref valueY);
          break;
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_U:
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_C:
          crossSection = this.CreateBoxSection(item, hashtable, material, ref valueX, ref valueY);
          break;
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_P:
          crossSection = this.CreateTaperedSection(item, hashtable, material, ref valueX, ref valueY);
          break;
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_L:
          crossSection = this.CreateCircularSection(item, hashtable, material, ref valueX, ref valueY);
          break;
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_CU:
          crossSection = this.CreateMinimalSection(item, hashtable, material, ref valueX, ref valueY);
          break;
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_PD:
          crossSection = this.CreateSymmetricSection(item, hashtable, material, ref valueX, ref valueY);
          break;
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_PL:
          crossSection = this.CreateAngleSection(item, hashtable, material, ref valueX, ref valueY);
          break;
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_D:
          crossSection = this.CreateSimpleSection(item, hashtable, material, ref valueX, ref valueY);
          break;
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_T:
          crossSection = this.CreateRoundedEdgeSection(item, hashtable, material, ref valueX, ref valueY);
          break;
        // The profile was not recognised as a library profile, so the same name is tried as a
        // parametric profile, whose own type and subtype pick the builder.
        case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN:
          var pp = new global::Tekla.Structures.Catalogs.ParametricProfileItem();
          if (pp.Select(profileName))
          {
            // The subtype is passed to most parametric builders so they can tell variants of one
            // type apart; the pipe builder does not receive it.
            var tp = pp.ProfileType;
            var st = pp.ProfileSubType;
            switch (tp)
            {
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_PD:
                crossSection = this.CreateParametricPipeSection(item, hashtable, material, pp, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_P:
                crossSection = this.CreateParametricHollowSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_D:
                crossSection = this.CreateParametricRoundBarSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_CU:
                // This builder takes no parameter table, so it relies on the parametric item and
                // subtype for its dimensions.
                crossSection = this.CreateCrossSection(item, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_PL:
                crossSection = this.CreateParametricPlateSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_L:
                crossSection = this.CreateParametricAngleSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_I:
                crossSection = this.CreateParametricISection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_HK:
                crossSection = this.CreateParametricSectionByHeight(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_CW:
                crossSection = this.CreateParametricSectionByWidth(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_EB:
                crossSection = this.CreateParametricEbSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_BF:
                crossSection = this.CreateParametricBfSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_SPD:
                crossSection = this.CreateSectionType19001(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_HI:
                crossSection = this.CreateSectionType22001(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_HIP:
                crossSection = this.CreateSectionFromParameters(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_ELP:
                crossSection = this.CreateCrossSectionBasic(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_PHI:
                crossSection = this.CreateCrossSectionExtended(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_HTP:
                crossSection = this.CreateCrossSectionAngled(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_HQB:
                crossSection = this.BuildBoxSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_Z:
                crossSection = this.BuildRoundSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_T:
                crossSection = this.BuildIShapeSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                break;
              case global::Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum.PROFILE_USER_DEFINED:
                if (string.Equals(pp.ProfilePrefix, ""))
                {
                  crossSection = this.BuildTubeSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                  break;
                }

                if (string.Equals(pp.ProfilePrefix, ""))
                {
                  crossSection = this.BuildAngleSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                  break;
                }

                if (string.Equals(pp.ProfilePrefix, ""))
                {
                  crossSection = this.BuildIShapeSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                  break;
                }

                if (string.Equals(pp.ProfilePrefix, ""))
                {
                  crossSection = this.BuildUserDefinedSection(item, hashtable, material, pp, st, ref valueX, ref valueY);
                  break;
                }

                if (string.Equals(pp.ProfilePrefix, ""))
                {
                  crossSection = this.BuildUserDefinedSectionVariant(item, hashtable, material, pp, st, ref valueX, ref valueY);
                  break;
                }

                {
                  SyneLin.OpenModel.CrossSection.CrossSectionParameter param = new SyneLin.OpenModel.CrossSection.CrossSectionParameter();
                  param.Id = this.sectionIndex++;
                  param.Material = new ReferenceElement(material);
                  param.Name = profileName;
                  List<Parameter> parameters = param.Parameters;
                  ParameterString parameterString = new ParameterString();
                  parameterString.Name = "Tekla cross section type identifier";
                  parameterString.Value = profileName;
                  parameters.Add(parameterString);
                  param.CrossSectionType = CrossSectionType.UniqueName;
                  crossSection = param;
                }

                break;
              default:
                {
                  // A parametric type without a builder still yields a usable section: it is
                  // identified only by the Tekla profile string and not by geometry.
                  SyneLin.OpenModel.CrossSection.CrossSectionParameter param = new SyneLin.OpenModel.CrossSection.CrossSectionParameter();
                  // Post-increment gives this section the current counter value and advances the
                  // counter for the next one. For example, with sectionIndex at 5 the section gets
                  // Id 5 and the counter becomes 6.
                  param.Id = this.sectionIndex++;
                  param.Material = new ReferenceElement(material);
                  param.Name = profileName;
                  List<Parameter> parameters = param.Parameters;
                  ParameterString parameterString = new ParameterString();
                  parameterString.Name = "Tekla cross section type identifier";
                  parameterString.Value = profileName;
                  parameters.Add(parameterString);
                  // UniqueName marks the section as known only by its name, which is why the
                  // profile string is also stored as the string parameter above.
                  param.CrossSectionType = CrossSectionType.UniqueName;
                  crossSection = param;
                  break;
                }
            }
          }
          else
          {
            // A profile that is found neither in the library nor among parametric profiles gets
            // the same name-only section as the fallback branches above, with a fresh Id from
            // sectionIndex.
            SyneLin.OpenModel.CrossSection.CrossSectionParameter param = new SyneLin.OpenModel.CrossSection.CrossSectionParameter();
            param.Id = this.sectionIndex++;
            param.Material = new ReferenceElement(material);
            param.Name = profileName;
            List<Parameter> parameters = param.Parameters;
            ParameterString parameterString = new ParameterString();
            parameterString.Name = "Tekla cross section type identifier";
            parameterString.Value = profileName;
            parameters.Add(parameterString);
            param.CrossSectionType = CrossSectionType.UniqueName;
            crossSection = param;
          }

          break;
        // Any other library profile type stops the whole conversion with an exception. The format
        // places the profile name at {1} and the type at {0}, so the name appears first in the
        // message.
        default:
          throw new SyneLin.OpenModel.InvalidConnectionInputException(string.Format("This profile '{1}' with profile type {0} is not supported!", item.ProfileType.ToString(), item.ProfileName));
      }

      // When a conversion dictionary is supplied, its entry replaces the Id set by the builder,
      // which means sectionIndex has still been advanced. The key is the section name followed
      // directly by the material name; for example, "HEA200" and "S235" give "HEA200S235".
      if (this.ConversionDictionary != null)
      {
        crossSection.Id = this.ConversionDictionary[string.Concat(crossSection.Name, material.Name)];
      }

      return crossSection;
    }

    /// <summary>
    /// Returns one material object per Tekla material string, so that beams sharing a material
    /// reference the same OpenModel material rather than duplicates.
    /// </summary>
    public SyneLin.OpenModel.Material.Material GetMaterial2(
    SyneLin.OpenModel.OpenModel openStructModel,
    global::Tekla.Structures.Model.Material beamMaterial)
    {
      // A cache hit skips both the linear list searches and the creation of a new material.
      if (!this.materialCache.TryGetValue(beamMaterial.MaterialString, out var material))
      {
        // The lists are searched in a fixed order: steel, then concrete, then reinforcement. The
        // first exact name match wins.
        material = openStructModel.MatSteel.Find(g => g.Name == beamMaterial.MaterialString);

        // if material is not steel, try different material types
        if (material == null)
        {
          material = openStructModel.MatConcrete.Find(g => g.Name == beamMaterial.MaterialString);
          if (material == null)
          {
            material = openStructModel.MatReinforcement.Find(g => g.Name == beamMaterial.MaterialString);
          }
        }

        // when material is not found, return default material
        if (material == null)
          material = ResolveMaterial(openStructModel, beamMaterial);

        // Only cache misses reach this line, so Add never sees a key that is already present. A
        // created material is cached as well as added to the model, so later calls with the same
        // string return it from the cache.
        this.materialCache.Add(beamMaterial.MaterialString, material);
      }
      return material;
    }

    /// <summary>
    /// Queries the Tekla material catalog for the material's type and creates a new OpenModel
    /// material of the matching kind.
    /// </summary>
    private SyneLin.OpenModel.Material.Material ResolveMaterial(SyneLin.OpenModel.OpenModel openStructModel, global::Tekla.Structures.Model.Material beamMaterial)
    {
      var materialString = beamMaterial.MaterialString;
      global::Tekla.Structures.Catalogs.MaterialItem item = new global::Tekla.Structures.Catalogs.MaterialItem();
      var itemMaterialExists = item.Select(materialString);

      // Only the concrete and rebar catalog types get their own material kinds; any other type
      // falls through to steel.
      if (item.Type == global::Tekla.Structures.Catalogs.MaterialItem.MaterialItemTypeEnum.MATERIAL_CONCRETE)
      {
        return this.CreateConcreteMaterial(openStructModel, beamMaterial);
      }

      if (item.Type == global::Tekla.Structures.Catalogs.MaterialItem.MaterialItemTypeEnum.MATERIAL_REBAR)
      {
        return this.CreateReinforcementMaterial(openStructModel, beamMaterial);
      }

      return this.CreateSteelMaterial(openStructModel, beamMaterial);
    }

    /// <summary>
    /// Builds a reinforcement material from a per-region default template, then gives it the Tekla
    /// material name and a new Id and registers it in the model.
    /// </summary>
    private SyneLin.OpenModel.Material.MatReinforcement CreateReinforcementMaterial(SyneLin.OpenModel.OpenModel openStructModel, global::Tekla.Structures.Model.Material material)
    {
      SyneLin.OpenModel.Material.MatReinforcement matReinforcement;
      // CountryCode picks which regional default template is used. Codes without a case here use
      // the ECEN defaults, the same as ECEN itself.
      switch (CountryCode)
      {
        case SyneLin.OpenModel.CountryCode.ECEN:
          matReinforcement = MaterialDefault.DefaultMatReinforcementECEN();
          break;
        case SyneLin.OpenModel.CountryCode.Canada:
          matReinforcement = MaterialDefault.DefaultMatReinforcementCanada();
          break;
        case SyneLin.OpenModel.CountryCode.CHN:
          matReinforcement = MaterialDefault.DefaultMatReinforcementCHN();
          break;
        case SyneLin.OpenModel.CountryCode.HKG:
          matReinforcement = MaterialDefault.DefaultMatReinforcementHKG();
          break;
        case SyneLin.OpenModel.CountryCode.Singapore:
          matReinforcement = MaterialDefault.DefaultMatReinforcementSingapore();
          break;
        case SyneLin.OpenModel.CountryCode.Netherlands:
          matReinforcement = MaterialDefault.DefaultMatReinforcementNetherlands();
          break;
        case SyneLin.OpenModel.CountryCode.Turkey:
          matReinforcement = MaterialDefault.DefaultMatReinforcementTurkey();
          break;
        case SyneLin.OpenModel.CountryCode.MENA:
          matReinforcement = MaterialDefault.DefaultMatReinforcementMENA();
          break;
        default:
          matReinforcement = MaterialDefault.DefaultMatReinforcementECEN();
          break;
      }

      var concreteStrenght = material.MaterialString;
      // Post-increment assigns the current materialCounter value and advances it. For example, a
      // counter at 3 gives Id 3 and leaves 4 for the next created material.
      matReinforcement.Id = this.materialCounter++;
      // The name is set to the Tekla material string, so a later GetMaterial2 search of the
      // reinforcement list by that string matches this object.
      matReinforcement.Name = material.MaterialString;
      matReinforcement.LoadFromLibrary = true;
      // Adding the material to the model's reinforcement list keeps it alongside the materials
      // that sections refer to.
      openStructModel.MatReinforcement.Add(matReinforcement);

      return matReinforcement;
    }
  }
}
