using GALVENO.UI.Common;

namespace GALVENO.UI.Services.ServiceOne
{
  /// <summary>
  /// Keeps the layout of the application window in the user settings
  /// </summary>
  public class LayoutDefault : ILayoutDefault
  {
    /// <summary>
    /// Layout of the application
    /// </summary>
    public string AppLayout
    {
      get
      {
        return Properties.Settings.Default.AppLayout;
      }
      set
      {
        Properties.Settings.Default.AppLayout = value;
      }
    }

    /// <summary>
    /// Default layout of the application
    /// </summary>
    public string AppLayoutDefault
    {
      get
      {
        return Properties.Settings.Default.AppLayoutDefault;
      }
    }

    /// <summary>
    /// Flag if the user wants the default layout
    /// </summary>
    public bool UserWantsDefaultLayer
    {
      get
      {
        // Always false and the setter ignores the value, so the default layout is never forced by
        // this flag.
        return false;
      }
      set
      {
      }
    }

    /// <summary>
    /// Saves the settings
    /// </summary>
    public void Save()
    {
      // Changes to AppLayout stay in memory until Save is called.
      Properties.Settings.Default.Save();
    }
  }
}
