/*
 * View model for internal force settings, with one property per setting, each backed by a field
 * that mirrors the held InternalForcesSettings. SetModel copies every setting from a model into
 * the fields and raises one notification for all of them, without touching the model. A property
 * setter passes its value to OnChangeModel, which applies it to a clone, makes the clone the held
 * model and raises ModelChanged for the ribbon group to pick up.
 */
using System;
using CI.DataModel;
using GALVENO.Results;
using GALVENO.UI.Common.Mvvm;
using GALVENO.UI.Results;

namespace GALVENO.UI.Services.Results
{
  public class InternalForcesSettingsViewModel : ViewModelBase
  {
    private InternalForces1D component;
    private InternalForceDirection direction;
    private LabelType drawnLabel;
    private InternalForcesSettings model;
    private double offset;
    private CheckResultsSettings range;
    private double scale;
    private bool toDraw;
    private IModelItem selectedLoad;

    public event EventHandler ModelChanged;

    public InternalForces1D Component
    {
      get => component;
      set =>
        SetProperty(ref component,
          value,
          () =>
            OnChangeModel(m =>
            {
              m.Component = value;
            }));
    }

    public InternalForceDirection Direction
    {
      get => direction;
      set =>
        SetProperty(ref direction,
          value,
          () =>
            OnChangeModel(m =>
            {
              m.Direction = value;
            }));
    }

    public LabelType DrawnLabel
    {
      get => drawnLabel;
      set =>
        SetProperty(ref drawnLabel,
          value,
          () =>
            OnChangeModel(m =>
            {
              m.DrawnLabel = value;
            }));
    }


    public InternalForcesSettings Model => model;

    public double Offset
    {
      get => offset;
      set =>
        SetProperty(ref offset,
          value,
          () =>
            OnChangeModel(m =>
            {
              m.Offset = value;
            }));
    }

    public CheckResultsSettings Range
    {
      get => range;
      set =>
        SetProperty(ref range,
          value,
          () =>
            OnChangeModel(m =>
            {
              m.Range = value;
            }));
    }


    public double Scale
    {
      get => scale;
      set =>
        SetProperty(ref scale,
          value,
          () =>
            OnChangeModel(m =>
            {
              m.Scale = value;
            }));
    }

    public bool ToDraw
    {
      get => toDraw;
      set =>
        SetProperty(ref toDraw,
          value,
          () =>
            OnChangeModel(m =>
            {
              m.ToDraw = value;
            }));
    }

    public IModelItem SelectedLoad
    {
      get => selectedLoad;
      set =>
        SetProperty(ref selectedLoad,
          value,
          () =>
            OnChangeModel(m =>
            {
              m.SelectedLoad = value;
            }));
    }

    internal void SetModel(InternalForcesSettings value)
    {
      // Fields are written directly rather than through the properties, so loading a model never
      // calls OnChangeModel or raises ModelChanged.
      model = value;
      // Direction is copied as well, so it follows the newly loaded model.
      direction = value.Direction;
      drawnLabel = value.DrawnLabel;
      offset = value.Offset;
      component = value.Component;
      toDraw = value.ToDraw;
      range = value.Range;
      scale = value.Scale;
      selectedLoad = value.SelectedLoad;
      RaiseAllPropertiesChanged();
    }

    private void OnChangeModel(Action<InternalForcesSettings> set)
    {
      // Clone returns object, hence the cast, and the held model is swapped only after the setter
      // has run on the clone.
      var sufficientDesignSettings = (InternalForcesSettings)model.Clone();
      set(sufficientDesignSettings);
      model = sufficientDesignSettings;
      // For example, setting Scale to 2 stores 2 in scale, produces a clone with Scale 2 and
      // raises this event; the ribbon group then assigns that clone to its property, whose
      // callback calls SetModel and copies the same values back.
      ModelChanged?.Invoke(this, EventArgs.Empty);
    }
  }
}
