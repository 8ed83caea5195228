/*
 * Presents the code values of a SteelSetupECEN for editing and writes the changes back on Commit.
 * When a new model arrives, OnModelChanged builds a CodeValuesViewModel and shows it as Content.
 * For each non-null setup value, CreateCodeValueViewModel finds a CodeValueDescription among the
 * WPF resources by the value's enum name and wraps a copy of its current value. Entries whose
 * description is disabled are dropped. Commit goes through the view model's changed entries only
 * and writes each one back into model.Values at the entry's PropertyId.
 */
using System;
using System.Collections.Generic;
using GALVENO.UI.Common;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.UI.Services.CodeValuesPresenter;
using System.Windows;
using CI.DataModel;
using System.Dynamic;
using System.Windows.Controls;
using GALVENO.SWCCCheckData;
using System.Windows.Markup;
using System.Globalization;

namespace GALVENO.ServiceOnePresentation
{
  //**************************************************************
  /// <summary>
  /// Presenter für die Darstellung und Bearbeitung von 
  /// Ländercodeeinstellungen im Stahlbau.
  /// </summary>
  public partial class SteelCodeValuesPresenter : ObjectViewModelControlBase
  {
    /// <summary>
    /// The model and viewModel fields are assigned together in OnModelChanged. Commit needs both,
    /// so it must not run before a model has arrived.
    /// </summary>
    private SteelSetupECEN model;
    private CodeValuesViewModel viewModel;
    public SteelCodeValuesPresenter()
        : base()
    {
      InitializeComponent();
    }

    public static CodeValuesViewModel CreateViewModel(
        SteelSetupECEN setup,
        FrameworkElement fe,
        int codeType
        )
    {
      CodeValueCollection codeValues = new CodeValueCollection();
      foreach (SetupValueBaseEc v in setup.Values)
      {
        if (v == null)
        {
          continue;
        }
        CodeValueViewModel viewModel = CreateCodeValueViewModel(v, setup.Nad, fe, codeType);
        // A description is disabled when no matching resource exists or when its Type equals
        // codeType. Both cases come from CreateCodeValueViewModel, so such values never appear.
        if (viewModel.Value.Description.IsEnabled)
        {
          codeValues.Add(viewModel);
        }
      }

      return new CodeValuesViewModel(codeValues, setup.Nad);
    }

    public override bool Commit()
    {
      UpdateModel();
      return true;
    }

    /// <summary>
    /// Null models and reassignment of the same instance are ignored. Otherwise newValue is
    /// expected to be a SteelSetupECEN, because CreateViewModel reads its Values.
    /// </summary>
    protected override void OnModelChanged(object oldValue, object newValue)
    {
      if (newValue == null)
      {
        return;
      }
      if (oldValue == newValue)
      {
        return;
      }
      this.model = newValue as SteelSetupECEN;
      this.viewModel = CreateViewModel(this.model, this, this.GetCodeType());
      this.Content = this.viewModel;
    }

    /// <summary>
    /// Because this returns -1, the check in CreateCodeValueViewModel disables only descriptions
    /// whose Type converts to -1.
    /// </summary>
    private Int32 GetCodeType()
    {
      return -1;
    }

    private void UpdateModel()
    {
      // Indexing Values by PropertyId relies on each value sitting at the array position equal to
      // its Id, since PropertyId is copied from value.Id.
      SetupValueBase[] setup = this.model.Values;
      HashSet<CodeValueViewModel> set = this.viewModel.ChangedCodeValues;
      // When nothing changed, the model is left untouched and no SetValue calls happen.
      if (set.Count > 0)
      {
        foreach (CodeValueViewModel value in set)
        {
          (setup[value.PropertyId] as SetupValueBaseEc).SetResetValueByCode(value.Value.ValueSelected);

          setup[value.PropertyId].SetChanged();

          // A change to LoadCombiECh1090 adds an extra SetValue("MaterialName") call. The
          // SetValue("") call after the loop runs once per commit, whatever the number of changes.
          if (value.PropertyId == (Int32)GALVENO.Services.Setup.Steel.ECEN.SteelSetupECEN.SetupValue.LoadCombiECh1090)
          {
            this.model.SetValue("MaterialName");
          }
        }
        this.model.SetValue("");
      }
    }

    private static CodeValueViewModel CreateCodeValueViewModel(GALVENO.Services.Setup.SetupValueBaseEc value, NadStrategy nad, FrameworkElement fe, int codeType)
    {
      // The enum name of the Id is used as the resource key for the description lookup.
      string name = ((GALVENO.Services.Setup.Steel.ECEN.SteelSetupECEN.SetupValue)value.Id).ToString();
      object valueOriginal;
      // Copyable values are shallow-copied, so the view model edits its own object rather than the
      // setup's ValueCode. Other values are passed as they are.
      if (value.ValueCode is ICopyable)
      {
        valueOriginal = ((ICopyable)value.ValueCode).GetShallowCopy();
      }
      else
      {
        valueOriginal = value.ValueCode;
      }

      CodeValueDescription desc = FindDescription(name, fe);

      CodeValueViewModel viewModel = new CodeValueViewModel(CreateInstance(valueOriginal, desc));
      viewModel.PropertyId = (int)value.Id;
      viewModel.Enumeration = value.Enumeration;

      if (value.Enumeration != null)
      {
        // Only the part of Enumeration before the first dot goes into the template name. For
        // example, "A.B.C" splits into "A" and "B.C", so "A" is used, and a string with no dot is
        // used whole.
        viewModel.TemplateName = String.Format(CultureInfo.InvariantCulture, KernelIdentifier.Enumeration, viewModel.Enumeration.Split(new char[] { '.' }, 2)[0]);
      }
      else
      {
        viewModel.Enumeration = String.Empty;
        viewModel.TemplateName = KernelIdentifier.None;
      }

      // This disables the shared description object in place. That is why CreateViewModel's
      // IsEnabled test then drops the entry.
      if ((Int32)desc.Type == codeType)
      {
        desc.IsEnabled = false;
      }
      viewModel.TemplateNameSelected = false;


      return viewModel;
    }

    /// <summary>
    /// A boxed Int32 is treated as an enumeration index and gets an EnumValueViewModel. Every other
    /// value, including null, gets a MemberValueViewModel.
    /// </summary>
    private static IValueViewModel CreateInstance(object value, CodeValueDescription description)
    {
      if (value is Int32)
      {
        return new CodeValueViewModel.EnumValueViewModel((Int32)value, description);
      }
      else
      {
        return new CodeValueViewModel.MemberValueViewModel(value, description);
      }
    }

    /// <summary>
    /// TryFindResource searches the element's resource scope upward to the application resources. A
    /// missing key or a resource of another type yields a new disabled description carrying the
    /// name, so the value is filtered out.
    /// </summary>
    private static CodeValueDescription FindDescription(string name, FrameworkElement fe)
    {
      object res = fe.TryFindResource(name);

      if (res != null)
      {
        if (res is CodeValueDescription)
        {
          return (res as CodeValueDescription);
        }
      }

      CodeValueDescription description = new CodeValueDescription();
      description.Name = name;
      description.IsEnabled = false;

      return description;
    }
  }

}
