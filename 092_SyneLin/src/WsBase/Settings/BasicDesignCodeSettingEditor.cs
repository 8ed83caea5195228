using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CI.Common;
using System.Windows.Controls;
using System.Resources;
using SyneLin.WsBase.Properties;

namespace SyneLin.WsBase.Settings
{
  /// <summary>
  /// Default Design code setting editor for US or SG design code
  /// </summary>
  public class BasicDesignCodeSettingEditor : NotifyPropertyChangedImpl, ICustomSettingsEditor, IDisposable
  {
    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="codeFilter">Filter which country specific code added to design code combo box</param>
    /// <param name="onCommit">Action to be taken when user press OK button</param>
    /// <param name="defaultDesCode">Initial design code</param>
    public BasicDesignCodeSettingEditor(IList<GALVENO.CountryCode> codeFilter, Action<BasicDesignCodeSettingEditor> onCommit, GALVENO.CountryCode defaultDesCode = GALVENO.CountryCode.Undefined)
    {
      ResourceManager rm = SyneLin.WsBase.Properties.Resources.ResourceManager;

      // Capacity is the filter count; the extra SG entry grows the list once.
      DesignCodeLst = new List<KeyValuePair<GALVENO.CountryCode, string>>(codeFilter.Count);
      foreach (var item in codeFilter)
      {
        
        string strDesName = rm.GetString(item.ToString());
        if (string.IsNullOrEmpty(strDesName))
        { //sth. is wrong with localization file. Get fullname of items.  
          strDesName = item.ToString();
        }
        DesignCodeLst.Add(new KeyValuePair<GALVENO.CountryCode, string>(item, strDesName));
      }

      // Falls back to the literal key when the resource is missing or empty, mirroring the
      // per-item fallback above.
      var strSingaPore =string.IsNullOrEmpty(rm.GetString("SGP")) ? "SGP" : rm.GetString("SGP");

      // SG is appended after the filtered codes, so it appears even when the filter omits it; if
      // the filter already contains SG, the list shows it twice.
      DesignCodeLst.Add(new KeyValuePair<GALVENO.CountryCode, string>(GALVENO.CountryCode.SG, strSingaPore));
      

      myEditor = new BasicDesignCodeSettingEditorCtrl();
      // The control binds to this editor; Dispose clears this link so the control no longer holds
      // the editor.
      myEditor.DataContext = this;

      if (defaultDesCode == GALVENO.CountryCode.Undefined)
      {//select the first code if it is not specified or undefined
        // The list always holds at least the SG entry, so with an empty filter SG is the
        // selection.
        this.SelectedDesignCode = DesignCodeLst.FirstOrDefault();
      }
      else
      {
        // When defaultDesCode is not in the list, FirstOrDefault yields a default pair whose key
        // is the enum's zero value and whose name is null, so nothing matching is preselected.
        this.SelectedDesignCode = DesignCodeLst.FirstOrDefault(item => item.Key == defaultDesCode);
      }

      this.onCommit = onCommit;

      this.defaultDesCode = defaultDesCode;
    }

    /// <summary>
    /// List of design code which will be display.
    /// </summary>
    public IList<KeyValuePair<GALVENO.CountryCode, string>> DesignCodeLst { get; private set; }

    KeyValuePair<GALVENO.CountryCode, string> mySelectedCode;
    /// <summary>
    /// Selected Design code by user
    /// </summary>
    public KeyValuePair<GALVENO.CountryCode, string> SelectedDesignCode
    {
      get
      {
        return mySelectedCode;
      }
      set
      {
        mySelectedCode = value;
        OnPropertyChanged(nameof(this.SelectedDesignCode));
      }
    }

    /// <summary>
    /// The selected design code, under the name the programs' first-run setups read it by.
    /// </summary>
    public KeyValuePair<GALVENO.CountryCode, string> SelectedCountry => SelectedDesignCode;
    /// <summary>
    /// UI correspondes this editor
    /// </summary>
    public Control Editor
    {
      get
      {
        return myEditor;
      }
    }
    private bool disposed;

    private Control myEditor = null;
    private GALVENO.CountryCode defaultDesCode;

    /// <summary>
    /// Action which is got called when user presses OK button
    /// </summary>
    Action<BasicDesignCodeSettingEditor> onCommit;


    /// <summary>
    /// Called when user press OK button. Calls <see cref="onCommit"/> if it is set.
    /// </summary>
    public void Commit()
    {
      // A null callback makes Commit a no-op.
      if (onCommit != null)
      {
        onCommit(this);
      }
    }
    /// <summary>
    /// dispose all intenal resource
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);//only call once 
    }
    /// <summary>
    /// Dispose of the resources (other than memory) used by the class
    /// </summary>
    /// <param name="disposing">Indicates we are being disposed of</param>
    protected virtual void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        if (disposing)
        {//dispose of managed resources
          // Reading Editor after a first Dispose would return null, so the disposed flag guards
          // this line against a second call.
          Editor.DataContext = null;
          myEditor = null;
        }
        disposed = true;
      }
    }
  }
}
