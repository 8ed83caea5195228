using System;
using System.Linq;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Concrete.ServicePoint {
  public class DimLinesSettingVM : CI.Common.NotifyPropertyChangedImpl {

    public DimLinesSettingVM() {
    }

    public SingleCheckViewModel ViewMode { get; set; }
    /// <summary>
    /// Checkbox means any dim lines does not matter which type
    /// </summary>
    public bool AnyDimLines {
      get {
        // This reads through DimLineStyle, so a missing setting or an Unset style also counts as
        // no dim lines.
        return !(this.DimLineStyle == DimLineBarsTypes.NoLine);
      }
      set {
        if (value) {
          if (this.DimLineStyle == DimLineBarsTypes.NoLine) {
            // Turning dim lines on from NoLine picks OutSideDim as the default; any other style
            // already chosen is kept.
            this.DimLineStyle = DimLineBarsTypes.OutSideDim;
          }
        }
        else {
          if (this.DimLineStyle != DimLineBarsTypes.NoLine) {
            this.DimLineStyle = DimLineBarsTypes.NoLine;
          }
        }
      }
    }
    /// <summary>
    /// This method just initializes data of applications these setting are the same for both SLS and ULS import!!!
    /// One incomming call from the application just call this method and then UI is initialized and handels only with IDimLinesSetting
    /// so changes should be affect only IDimLinesSetting!
    /// </summary>
    private IDimLinesSetting dimLineSetting;
    public IDimLinesSetting DimLineSetting {
      get { return dimLineSetting; }
      set {
        // Replacing the setting changes what all three dependent properties read, so each one is
        // notified.
        if (value != dimLineSetting) {
          this.dimLineSetting = value;
          this.NotifyPropertyChanged("DimLineStyle");
          this.NotifyPropertyChanged("AnyDimLines");
          this.NotifyPropertyChanged("DetailedPicture");
        }
      }
    }

    public DimLineBarsTypes DimLineStyle {
      get {
        // A missing setting and an Unset style both show as NoLine, so the UI never sees Unset.
        if (this.DimLineSetting == null || DimLineSetting.DimLineStyle == DimLineBarsTypes.Unset) {
          return DimLineBarsTypes.NoLine;
        }
        return this.DimLineSetting.DimLineStyle;
      }
      set {
        // With no setting attached, writes are dropped. AnyDimLines is notified too because it is
        // derived from the style.
        if (this.DimLineSetting != null && value != this.DimLineSetting.DimLineStyle) {
          this.DimLineSetting.DimLineStyle = value;
          this.NotifyPropertyChanged("DimLineStyle");
          this.NotifyPropertyChanged("AnyDimLines");
        }
      }
    }

    public bool DetailedPicture {
      get {
        if (this.DimLineSetting == null) {
          return false;
        }
        return this.DimLineSetting.DetailedPicture;
      }
      set {
        // Like DimLineStyle, writes are dropped when no setting is attached.
        if (this.DimLineSetting != null && value != this.DimLineSetting.DetailedPicture) {
          this.DimLineSetting.DetailedPicture = value;
          this.NotifyPropertyChanged("DetailedPicture");
        }
      }
    }
    private void NotifyPropertyChanged(String property) {
      this.OnPropertyChanged(property);
    }
  }
}
