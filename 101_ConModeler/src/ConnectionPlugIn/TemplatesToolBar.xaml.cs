/*
 * A ribbon group that, in Development user mode only, adds large buttons for six template and
 * export operations. Each button binds Command to ActionCommand on the inherited DataContext and
 * passes its operation name as the command parameter.
 */
using System.Collections.Generic;
using SyneLin.WsBase;
using Telerik.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Interaction logic for TemplatesToolBar.xaml
  /// </summary>
  public partial class TemplatesGroup : RadRibbonGroup
  {
    public TemplatesGroup()
    {
      this.InitializeComponent();

      if (SharedAppData.IsAppUserMode(SyneLin.AppUserModeType.Development))
      {
        AddSpecialTemplateButtons();
      }
    }

    private void AddSpecialTemplateButtons()
    {
      // Each key is both a resource key for the label and its fallback text, and each value is the
      // CommandParameter.
      var lNameOperation = new Dictionary<string, string>
      {
        {"saveAsTemplateBtn", "SaveAsTemplateOpCmd"},
        {"applyTempFromFileBtn", "ApplyTemplateFromFile"},
        {"applySimpleTemplateBtn", "ApplySimpleTemplate"},
        {"Export to IOM", "ExportToIOM"},
        {"Export to IOM Model", "ExportToIOMModel"},
        {"Classify connection", "ClassifyConnection"}
      };

      foreach (var lKeyNamePair in lNameOperation)
      {
        // If the resource is missing or isn't a string, the raw key is shown, e.g. "Export to
        // IOM".
        var lLocalizedString = Resources[lKeyNamePair.Key] as string;
        var lButton = new RadRibbonButton
        {
          Text = lLocalizedString ?? lKeyNamePair.Key,
          Size = RibbonView.ButtonSize.Large,
          CommandParameter = lKeyNamePair.Value,
        };
        lButton.SetBinding(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, "ActionCommand");
        AddChild(lButton);
      }
    }
  }
}
