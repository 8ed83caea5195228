/*
 * Lays out a reinforcing-steel material as a flow-document section and turns its enum properties
 * into display text. Each time the DataContext changes, the section prunes its table. The fire
 * diagram row is always dropped, and the Ftk and Ftk/fyk ratio rows go for a bilinear diagram
 * without an inclined branch. The explanation header and table go unless AddExplations is true.
 * The converter picks which property to translate from the binding parameter.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.StructModel.Libraries.Properties;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2 {
  /// <summary>
  /// Interaction logic for MatReinforcementEc2Block.xaml
  /// </summary>
  public partial class MatReinforcementEc2Block : Section {
    /// <summary>
    /// AddExplations defaults to false before the markup loads, so explanation blocks are removed
    /// unless the flag is set to true before a DataContext arrives.
    /// </summary>
    public MatReinforcementEc2Block() {
      this.AddExplations = false;
      this.InitializeComponent();
      this.DataContextChanged += DataContextChanged2;
    }

    /// <summary>
    /// It is only read while pruning, so changing it later does not restore blocks already removed.
    /// </summary>
    public bool AddExplations { get; set; }

    private static void DataContextChanged2(object sender, DependencyPropertyChangedEventArgs e) {
      (sender as MatReinforcementEc2Block).SetComponentVisibility();
    }

    /// <summary>
    /// Rows and blocks are only ever removed, never re-added, so a later DataContext with a
    /// different diagram type still lacks anything an earlier one pruned; removing a row that is
    /// already gone has no effect.
    /// </summary>
    private void SetComponentVisibility() {
      mainTable.RowGroups[0].Rows.Remove(this.FireDiagramType);

      if (this.DataContext is IMatReinforcementECEN) {

        var item = this.DataContext as IMatReinforcementECEN;

        if (null != item) {
          switch (item.DiagramType) {
            // An inclined top branch keeps the Ftk and ratio rows visible.
            case ReinfDiagramType.BilinearWithInclinedBranchECEN:
                      break;
            case ReinfDiagramType.BilinearWithoutInclinedBranchECEN:
              this.mainTable.RowGroups[0].Rows.Remove(this.Ftk);
              this.mainTable.RowGroups[0].Rows.Remove(this.CoeffFtkByFyk);
              break;
          }
        }
      }

      if (!this.AddExplations) {
        // Blocks are found by their markup Name, so a renamed block is silently left in place.
        Block b = this.Blocks.Where(x => x.Name == "ExplanationTableHeader").FirstOrDefault();

        if (null != b) {
          this.Blocks.Remove(b);
        }

        b = this.Blocks.Where(x => x.Name == "ExplanationTable").FirstOrDefault();

        if (null != b) {
          this.Blocks.Remove(b);
        }
      }
    }

  }

  /// <summary>
  /// Maps one enum property of a reinforcement material to text, chosen by the binding parameter.
  /// For example, parameter "Type" with Type = Mesh yields Resources.WireFabrics, and parameter
  /// "Class" with Class = B yields the literal "B".
  /// </summary>
  [ValueConversion(typeof(IMatReinforcementECEN), typeof(string))]
  public class MatReinforcementEc2BlockConverter : System.Windows.Data.IValueConverter {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      var item = value as IMatReinforcementECEN;

      if (null != item && parameter.Equals("Type")) {
        switch (item.Type) {
          case ReinfType.Bars:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.Bars;
          case ReinfType.Roll:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.DecoiledRods;
          case ReinfType.Mesh:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.WireFabrics;
          case ReinfType.Skeleton:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.LatticeGirders;
        }
      }

      if (null != item && parameter.Equals("BarSurface")) {
        switch (item.BarSurface) {
          case ReinfBarSurface.Smooth:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.Smooth;
          case ReinfBarSurface.Ribbed:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.Ribbed;
        }
      }

      if (null != item && parameter.Equals("Class")) {
        switch ((item.Class)) {
          case ReinfClass.A:
            return "A";
          case ReinfClass.B:
            return "B";
          case ReinfClass.C:
            return "C";
        }
      }

      if (null != item && parameter.Equals("Fabrication")) {
        switch (item.Fabrication) {
          case ReinfFabrication.HotRolled:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.HotRolled;
          case ReinfFabrication.ColdWorked:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.ColdWorked;
        }
      }

      if (null != item && parameter.Equals("DiagramType")) {
        switch (item.DiagramType) {
          case ReinfDiagramType.BilinearWithInclinedBranchECEN:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.BilinerWithAnInclinedTopBranch;
          case ReinfDiagramType.BilinearWithoutInclinedBranchECEN:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.BilinerWithOutAnInclinedTopBranch;
        }
      }

      if (null != item && parameter.Equals("FireDiagramType")) {
        switch (item.FireDiagramType) {
          case ReinfFireDiagramType.BilinearWithInclinedBranch:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.FireBilinerWithAnInclinedTopBranch;
          case ReinfFireDiagramType.BilinearWithoutInclinedBranch:
            return GALVENO.UI.StructModel.Libraries.Properties.Resources.FireBilinerWithOutAnInclinedTopBranch;
        }
      }

      // A value that is not a reinforcement material, an unknown parameter, or an enum value with
      // no case all fall through to an empty string rather than an error.
      return string.Empty;
    }

    /// <summary>
    /// Conversion is one way; a binding that writes back would throw here.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      throw new NotImplementedException();
    }

    #endregion
  }
}
