/*
 * Mirrors the editable fields of an IProjectData for binding. SetModel fills the backing fields
 * straight from a model and raises one notification for all properties. Each property setter
 * instead routes its value through ChangeModel, which writes it onto a copy of the model, replaces
 * the held model and raises ModelChanged.
 */
using System;
using CI.Common;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.UI.Common.Mvvm;

namespace GALVENO.UI.Services.ProjectData
{
  public class ProjectDataViewModel : ViewModelBase
  {
    private IProjectData model;
    private string author;
    private DateTime date;
    private string description;
    private string name;
    private string number;

    public string Author
    {
      get => author;
      set =>
        SetProperty(ref author,
          value,
          () => ChangeModel(m => m.Author = value));
    }

    public DateTime Date
    {
      get => date;
      set =>
        SetProperty(ref date,
          value,
          () => ChangeModel(m => m.DateOfCreate = value));
    }

    public string Description
    {
      get => description;
      set =>
        SetProperty(ref description,
          value,
          () => ChangeModel(m => m.Description = value));
    }

    /// <summary>
    /// Has no model setter; it is refreshed only from value.Code in SetModel.
    /// </summary>
    public string DesignCode { get; private set; }
    public IProjectData Model => model;

    public event EventHandler ModelChanged;

    public string Name
    {
      get => name;
      set =>
        SetProperty(ref name,
          value,
          () => ChangeModel(m => m.ProjectName = value));
    }

    public string Number
    {
      get => number;
      set =>
        SetProperty(ref number,
          value,
          () => ChangeModel(m => m.ProjectNo = value));
    }

    internal void SetModel(IProjectData value)
    {
      if (value == null)
        return;

      model = value;
      author = value.Author;
      date = value.DateOfCreate;
      description = value.Description;
      DesignCode = value.Code.GetCodeName();
      name = value.ProjectName;
      number = value.ProjectNo;
      RaiseAllPropertiesChanged();
    }

    private void ChangeModel(Action<IProjectData> set)
    {
      // Before any SetModel call the model is null, so edits change only the view model's field
      // and raise no ModelChanged.
      if (model == null)
        return;
      // The setter runs on the copy from CreateShallowCopy2, and the held model is replaced only
      // afterward, so listeners read the new instance through Model.
      var m = model.CreateShallowCopy2();
      set(m);
      model = m;
      ModelChanged?.Invoke(this, EventArgs.Empty);
    }
  }
}
