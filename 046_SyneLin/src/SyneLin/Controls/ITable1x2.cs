using System.Windows.Controls;

namespace SyneLin.Controls
{
  /// <summary>
  /// A layout of one or two hosted controls (Table1x2H side by side, Table1x2V one above the other).
  /// </summary>
  public interface ITable1x2
  {
    /// <summary>Gets whether both controls are shown.</summary>
    bool IsTwo { get; set; }

    /// <summary>Shows both controls, or only one where the other is null.</summary>
    void SetContent(Control master, Control slave);

    /// <summary>Detaches the hosted controls.</summary>
    void Release();
  }
}
