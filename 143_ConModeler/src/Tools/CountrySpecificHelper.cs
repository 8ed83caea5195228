/*
 * Returns true for four CodeType values and false for any other, which tells callers whether leg
 * size is used for weld thickness under that design code.
 */
using SyneLin.WsLibCssService;

namespace ConModeler.Tools
{
  public static class CountrySpecificHelper
  {
    public static bool LegSizeForWeldThickness(CodeType country)
    {
      switch (country)
      {
        case CodeType.CZ_CSN:
        case CodeType.RU_SNIP:
        case CodeType.CZ_CSN_3an_2017:
        case CodeType.NA_GOST_R_54257_2010_Annex_6:
          return true;
        default:
          return false;
      }
    }

  }
}
