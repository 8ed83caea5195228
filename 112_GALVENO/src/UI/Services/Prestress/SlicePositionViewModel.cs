/*
 * Wraps one slice position for data binding, writing edits straight through to the model and
 * raising notifications for each dependent property. Changing Position also raises a DeleteResults
 * notification, which this instance receives through its own PropertyChanged subscription. It
 * turns that notification into clearing the stored results and refreshing the design beam view
 * model. The owning collection, set through SetParent, supplies a one-based Index, and Release
 * removes the self-subscription when the item leaves that collection.
 */
using System.ComponentModel;

using CI.Common;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results.Checks;
using System;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Prestress
{
  [Obsolete]
  public class SlicePositionViewModel : NotifyPropertyChangedImpl, IPropertyDataChanged, System.ICloneable
  {
    private ISlicePosition slicePosition;
    private IContainerStorage containerStorage;
    private IModeler modeler;
    private DesignBeamViewModel designBeam;
    private SlicePositionsViewModel parent;
    //---------------------------------------------------------------------------------
    /// <summary>
    /// Constructor of the ViewModel
    /// </summary>
    /// <param name="containerStorage">ContainerStorage</param>

    public SlicePositionViewModel(IContainerStorage containerStorage, ISlicePosition slicePosition, DesignBeamViewModel designBeam, IModeler modeler)
    {
      this.containerStorage = containerStorage;
      this.slicePosition = slicePosition;
      this.modeler = modeler;
      this.designBeam = designBeam;
      // The instance listens to its own notifications; this is how DeleteResults raised by the
      // Position setter reaches the handler at the end of the class, and Release must undo it.
      this.PropertyChanged += OnPropertyChanged;
    }

    public void Release()
    {
      this.PropertyChanged -= OnPropertyChanged;
    }


    /// <summary>
    /// Gets Slice position
    /// </summary>
    public ISlicePosition SlicePosition
    {
      get { return this.slicePosition; }
    }

    public int Index
    {
      get
      {
        // Index is one-based; it is -1 with no parent, and 0 for a parent that does not contain
        // this item, since IndexOf then returns -1.
        if (parent == null)
        {
          return -1;
        }
        return parent.IndexOf(this) + 1;
      }
    }


    public string Description
    {
      get
      {
        return this.slicePosition.Description;
      }
    }

    public string Member
    {
      get
      {
        var result = this.slicePosition.Member.Name;
        // An unnamed member falls back to a label built from its Id, so this text is never null or
        // empty.
        if (string.IsNullOrEmpty(result))
        {
          result = string.Format("Member no.{0}", this.slicePosition.Member.Id.ToString());
        }
        return result;
      }
    }

    public double Position
    {
      get
      {
        return this.slicePosition.Position;
      }
      set
      {
        // A value within 1E-10 of the current one is ignored, so entering the same number again
        // raises nothing and keeps the results.
        if (!GALVENO.Extension.IsEqual(this.slicePosition.Position, value, 1E-10))
        {
          this.slicePosition.Position = value;
          this.OnPropertyChanged("Description");
          this.OnPropertyChanged("IsRelative");
          this.OnPropertyChanged("Relative");
          this.OnPropertyChanged("IsOnMember");
          this.OnPropertyChanged("Position");
          this.OnPropertyChanged("TotalPosition");
          // DeleteResults is not a property; the handler at the end of the class catches it and
          // clears the results, so every real change of Position discards the check results.
          this.OnPropertyChanged("DeleteResults");
        }
      }
    }
    public string IsRelative
    {
      get
      {
        return this.slicePosition.Relative ? "True" : "False";
      }
      set
      {
        string transVal = this.slicePosition.Relative ? "True" : "False";
        if (transVal != value)
        {
          // Any text other than exactly "False" sets true, and the comparison with transVal is
          // case-sensitive, so "false" while the flag is false sets Relative to true.
          this.slicePosition.Relative = !(value == "False");
          this.OnPropertyChanged("IsRelative");
          this.OnPropertyChanged("Relative");
          this.OnPropertyChanged("IsOnMember");
          this.OnPropertyChanged("Position");
          this.OnPropertyChanged("TotalPosition");
        }
      }
    }
    public bool Relative
    {
      get
      {
        return this.slicePosition.Relative;
      }
      set
      {
        if (this.slicePosition.Relative != value)
        {
          this.slicePosition.Relative = value;
          this.OnPropertyChanged("Relative");
          this.OnPropertyChanged("IsRelative");
          this.OnPropertyChanged("IsOnMember");
          this.OnPropertyChanged("Position");
          this.OnPropertyChanged("TotalPosition");
        }
      }
    }

    public string IsOnMember
    {
      get
      {
        return this.slicePosition.OnMember ? "True" : "False";
      }
      set
      {
        string transVal = this.slicePosition.OnMember ? "True" : "False";
        if (transVal != value)
        {
          // Same text conversion as IsRelative; unlike a Position change, neither flag change
          // raises DeleteResults, so results are kept.
          this.slicePosition.OnMember = !(value == "False");
          this.OnPropertyChanged("Relative");
          this.OnPropertyChanged("IsRelative");
          this.OnPropertyChanged("IsOnMember");
          this.OnPropertyChanged("Position");
          this.OnPropertyChanged("TotalPosition");
        }
      }
    }

    public double TotalPosition
    {
      get
      {
        return this.slicePosition.TotalPosition;
      }
    }

    public double CheckValue
    {
      get
      {
        // Without a result CheckValue reads 0 and Result reads NotPerformed, the same values shown
        // after DeleteResultsSlicePosition.
        if (SlicePosition.Result != null)
        {
          return SlicePosition.Result.CheckValue;
        }
        return 0;
      }
    }

    public CheckResult Result
    {
      get
      {
        if (SlicePosition.Result != null)
        {
          return SlicePosition.Result.Result;
        }
        return CheckResult.NotPerformed;
      }
    }

    public string Info { get { return string.Empty; } }
    public string ShortInfo { get { return string.Empty; } }
    public bool IsValid { get { return true; } }

    //---------------------------------------------------------------------------------

    /// <summary>
    /// Deletes results from Slice position.
    /// </summary>
    public void DeleteResultsSlicePosition()
    {
      // The three model fields are cleared without a commit, and listeners are then told about
      // every result-derived property, including the constant Info, ShortInfo and IsValid.
      this.SlicePosition.Result = null;
      this.SlicePosition.SingleCheckSection = null;
      this.SlicePosition.TendonsInLpt = null;
      this.NotifyPropertyChanged("CheckValue");
      this.NotifyPropertyChanged("Result");
      this.NotifyPropertyChanged("ShortInfo");
      this.NotifyPropertyChanged("Info");
      this.NotifyPropertyChanged("IsValid");

    }

    /// <summary>
    /// Sets the parent.
    /// </summary>
    /// <param name="parent">The parent.</param>
    public void SetParent(SlicePositionsViewModel parent)
    {
      this.parent = parent;
    }

    /// <summary>
    /// Implementation of ICloneable.Clone
    /// </summary>
    public object Clone()
    {
      // MemberwiseClone shares containerStorage, modeler, designBeam and parent with the original;
      // only the slice position is replaced by a shallow copy.
      SlicePositionViewModel clone = base.MemberwiseClone() as SlicePositionViewModel;
      if (clone.slicePosition != null)
      {
        clone.slicePosition = (this.slicePosition as ICopyable).GetShallowCopy() as ISlicePosition;
      }
      // Any handler of the original carried over by the copy is replaced by one bound to the
      // clone, so the clone's DeleteResults clears the clone's own results.
      clone.PropertyChanged -= this.OnPropertyChanged;
      clone.PropertyChanged += clone.OnPropertyChanged;
      return clone;
    }

    public void NotifyPropertyChanged(string property)
    {
      // A null name, meaning all properties changed, also commits the container storage before
      // notifying.
      if (property == null)
      {
        containerStorage.Commit();
      }
      OnPropertyChanged(property);
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Within this class each instance subscribes this handler only to its own event, so the
      // sender is this instance.
      if (sender is SlicePositionViewModel)
      {
        if (e.PropertyName == "DeleteResults")
        {
          DeleteResultsSlicePosition();
          // Once this position's results are gone, the design beam is told its positions changed
          // and its results are refreshed.
          designBeam.NotifyPropertyChanged("Positions");
          designBeam.RefreshResults(true);
        }
      }
    }
  }
}
