/*
 * HtmlTable subclass whose Table always returns null, so it produces no table.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
  public class HtmlTablePattern : UI.Common.HtmlProtocol.HtmlTable
  {
    public HtmlTablePattern(ResourceDictionary resources)
      : base(resources)
    {
    }

    public override SimpleTable Table()
    {
      return null;
    }

  }
}
