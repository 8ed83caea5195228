/*
 * Bundles a construction stage with the members designed in it, a name and a prestressing type,
 * all fixed at construction. The load-case properties look up the stage's permanent prestressing
 * load cases, and the prestressing type hides whichever kind it excludes.
 */
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Prestress.TendonDesignerProject
{  
  
  public class DesignMemberStageContext
  {
    private IConstructionStage stage;
    private IList<IMember1D> members;
    private string name;
    private lcpType lcpType;

    public DesignMemberStageContext(IConstructionStage stage, IList<IMember1D> members, string name, lcpType lcpType)
    {
      this.stage = stage;
      // The list reference is stored as given, so Members reflects later changes the caller makes
      // to that list.
      this.members = members;
      this.name = name;
      this.lcpType = lcpType;
    }

    public IConstructionStage Stage
    {
      get
      {
        return this.stage;
      }
    }

    public IEnumerable<IMember1D> Members
    {
      get
      {
        return this.members;
      }
    }

    public string Name
    {
      get
      {
        return this.name;
      }
    }

    /// <summary>
    /// Null when the type is POSTTENSIONING; for any other type, the first stage load case flagged
    /// as pretensioned permanent prestressing, or null if none is. The stage must be set for this
    /// lookup.
    /// </summary>
    public ILoadCase PretensionedLC
    {
      get
      {
        if(lcpType == SyneLin.StructModel.Libraries.ConstructionStage.lcpType.POSTTENSIONING)
        {
          return null;
        }
        return this.stage.LoadCases.FirstOrDefault(lc => lc.IsPermanentPrestressingPretensioned);
      }
    }

    public ILoadCase PosttensionedLC
    {
      get
      {
        if (lcpType == SyneLin.StructModel.Libraries.ConstructionStage.lcpType.PRETENSIONING)
        {
          return null;
        }
        return this.stage.LoadCases.FirstOrDefault(lc => lc.IsPermanentPrestressingPosttensioned);
      }
    }

    /// <summary>
    /// Repeats the lookup on each call, so it follows later changes to the stage's load cases.
    /// </summary>
    public bool IsPretensionedLC
    {
      get
      {
        return this.PretensionedLC != null;
      }
    }

    public bool IsPosttensionedLC
    {
      get
      {
        return this.PosttensionedLC != null;
      }
    }

    public SyneLin.StructModel.Libraries.ConstructionStage.lcpType LcpType
    {
      get
      {
        return lcpType;
      }
    }
  }
}
