/*
 * Backs the preferences dialog with three view models: one for common application settings passed
 * in by the caller, plus scene and palette view models created in the constructor. GetPages builds
 * one page for each view model, and ButtonsDefinition supplies OK and Cancel buttons. After the
 * user confirms, the caller calls Commit and then ApplySceneSetup. Commit saves the palette
 * preferences, commits the scene setup and announces the change through
 * ApplicationPreferencesChangedEvent.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using CI.ServiceTypes.Common;
using GALVENO.UI.Services;
using GALVENO.UI.Services.Setup;
using GALVENO.UI.Services.Setup.MainSetup;
using DRDModeler.Main.View;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using GALVENO.Localized;
using Prism.Events;
using GALVENO.Services.Common.Setup;

namespace Markers
{
  internal class PreferencesDialogContext : ICommitable, IExtendedDialogVM, IPagedSetupContentController
  {
    #region Constructors

    public PreferencesDialogContext(WsAppPreferencesVM commonPreferencesVM, IEventAggregator eventAggregator)
    {
      m_eventAggregator = eventAggregator;
      this.m_commonPreferencesVM = commonPreferencesVM;
      m_scene3DSetup = new Scene3DSetupVM(new Scene3DSetup(), true);
      // The palette view model gets the current language's short name.
      m_paletteSetupVM = new PaletteSettingVM(Strings.CurrectLanguageShortName);
    }

    #endregion

    #region Methods

    public void ApplySceneSetup()
    {
      m_scene3DSetup.OnApplication();
    }

    /// <summary>
    /// Returns true in every case, whatever m_scene3DSetup.Commit returns.
    /// </summary>
    public bool Commit()
    {
      m_paletteSetupVM.SaveUserPreferences();

      var result = m_scene3DSetup.Commit();
      // The event is published only when an aggregator was given; without one the settings are
      // still saved, but no listener is told.
      if (m_eventAggregator != null)
        m_eventAggregator.GetEvent<ApplicationPreferencesChangedEvent>().Publish(true);
      return true;
    }

    #endregion

    private Scene3DSetupVM m_scene3DSetup;
    private PaletteSettingVM m_paletteSetupVM;
    private IEventAggregator m_eventAggregator;
    private WsAppPreferencesVM m_commonPreferencesVM;

    #region Properties

    /// <summary>
    /// Gets the pages managed by this controller.
    /// </summary>
    /// <value> The pages.</value>
    public System.Collections.Generic.IList<System.Collections.Generic.KeyValuePair<string, Control>> GetPages()
    {
      // Each call creates new controls, but all of them bind to the same view models, so edits on
      // any page reach the state that Commit saves. The pages come in this order: common, 3D
      // setup, then palette, each keyed by its localized title.
      WsAppPreferencesControl wsPage = new WsAppPreferencesControl();
      wsPage.DataContext = m_commonPreferencesVM;

      Scene3DSetupControl viewer = new Scene3DSetupControl();
      viewer.DataContext = m_scene3DSetup;

      var paletteSetup = new PaletteSetting();
      paletteSetup.DataContext = m_paletteSetupVM;

      System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, Control>> ret = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, Control>>();
      ret.Add(new System.Collections.Generic.KeyValuePair<string, System.Windows.Controls.Control>(Strings.AppGen_App_Common, wsPage));
      ret.Add(new System.Collections.Generic.KeyValuePair<string, Control>(Strings.LocSetup3D, viewer));
      ret.Add(new System.Collections.Generic.KeyValuePair<string, Control>(Strings.LocPreferences_Viewer_ColorPallete, paletteSetup));
      return ret;
    }
    /// <summary>
    /// Gets the buttons definitions.
    /// </summary>
    /// <value> The buttons definition.</value>
    public IList<ButtonDefinition> ButtonsDefinition
    {
      get
      {
        // Each get creates a new OK/Cancel button list.
        return ButtonDefinition.CreateOKCancelDialogButtons();
      }
    }

    #endregion
  }
}
