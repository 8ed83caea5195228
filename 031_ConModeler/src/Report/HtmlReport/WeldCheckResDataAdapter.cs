using ConModeler.ConnectionPlugIn;
using System;
using System.Globalization;
using System.Text;

namespace ConModeler.Report.HtmlReport
{
  /// <summary>
  /// Report-side view of a weld check result that adds text forms of the throat and leg sizes,
  /// formatted for the weld type.
  /// </summary>
  public class WeldCheckResDataAdapter : WeldCheckResData
  {
    private WeldThicknessConverter wtConv;
    private CultureInfo requiredCulture;

    public WeldCheckResDataAdapter(WeldCheckResData src, CultureInfo requiredCulture)
    {
      Copy(src, this);
      // The converter takes the weld type once here, so the symbols come from the type the source
      // had when the adapter was built.
      wtConv = new WeldThicknessConverter(src.WeldType2);
      this.requiredCulture = requiredCulture;
    }

    /// <summary>
    /// Vrátí reprezentaci throata ve formátu odpovídajícím typu svaru
    /// </summary>
    public string DesignedThicknessStr
    {
      get
      {
        // Returns null when the value is not a double, because the converter gives no text for
        // other values.
        object name = wtConv.Convert(DesignedThickness, typeof(string), null, requiredCulture);
        if (name != null) return name.ToString();
        return null;
      }
    }

    /// <summary>
    /// Vrátí reprezentaci rozměru obou kateet ve formátu odpovídajícím typu svaru
    /// </summary>
    public string LegSizeStr
    {
      get
      {
        object name = wtConv.Convert(LegSize, typeof(string), null, requiredCulture);
        if (name != null) return name.ToString();
        return null;
      }
    }


  }
}
