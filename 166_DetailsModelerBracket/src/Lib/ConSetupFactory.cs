/*
 * Registers every concrete setup item type with the inherited factory and maps a country code plus
 * an annex to the GUID of the matching item type. GetTypeID reads each GUID straight from typeof,
 * so its answer does not depend on Initialize having run. Adding a new variant means registering
 * it here and adding a branch in GetTypeID.
 */
namespace DetailsModeler.Bracket.Lib
{
  using System;
  using SyneLin.WsLib.PlugIn;
  using static SyneLin.WsLibCssService.AnnexType;

  public class ConSetupFactory : WsLibFactory<ConSetupItem>
  {
    public ConSetupFactory(Unity.IUnityContainer container) : base(container) { }
    
    protected override void Initialize()
    {
      this.RegisterType(typeof(ConSetupItemEN));
      this.RegisterType(typeof(ConSetupItemEN_DutchNA));
      this.RegisterType(typeof(ConSetupItemEN_BelgiumNA));
      this.RegisterType(typeof(ConSetupItemEN_SingaporeNA));
      this.RegisterType(typeof(ConSetupItemEN_PolandNA));
      this.RegisterType(typeof(ConSetupItemSIA));
      this.RegisterType(typeof(ConSetupItemEN_GermanNA));
      this.RegisterType(typeof(ConSetupItemEN_AustrianNA));
    }

    /// <summary>
    /// For ECEN, annex NL, BE, SG, PL, DE or AT selects its national variant, and any other annex
    /// falls back to the plain EN type. For example, ECEN with DE returns the GUID of
    /// ConSetupItemEN_GermanNA.
    /// </summary>
    public Guid GetTypeID(GALVENO.CountryCode code, SyneLin.WsLibCssService.AnnexType annex)
    {
      if(code == GALVENO.CountryCode.ECEN)
      {
        if(annex == NL) return typeof(ConSetupItemEN_DutchNA).GUID;
        if(annex == BE) return typeof(ConSetupItemEN_BelgiumNA).GUID;
        if(annex == SG) return typeof(ConSetupItemEN_SingaporeNA).GUID;
        if(annex == PL) return typeof(ConSetupItemEN_PolandNA).GUID;
        if(annex == DE) return typeof(ConSetupItemEN_GermanNA).GUID;
        if(annex == AT) return typeof(ConSetupItemEN_AustrianNA).GUID;
        return typeof(ConSetupItemEN).GUID;        
      }
      
      // SIA ignores the annex entirely. Any other country code yields Guid.Empty as the no-match
      // result.
      if(code == GALVENO.CountryCode.SIA) return typeof(ConSetupItemSIA).GUID;
      return Guid.Empty;
    }
  }
}
