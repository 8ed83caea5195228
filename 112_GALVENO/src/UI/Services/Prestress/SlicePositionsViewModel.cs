/*
 * Holds the slice position view models of one design beam as an observable collection, paired with
 * a dictionary from each model slice position to its view model for lookups. CreateInstance fills
 * both from the beam's CheckPositions and sets every item's parent. AddSlicePosition and
 * RemoveSlicePosition keep the list, the dictionary and the parent links in step, renotify every
 * Index and refresh the beam's results. Selection is tracked in ActualSlicePosition and reported
 * through SelectionChanged with the old and new item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using GALVENO.Results.Checks;
using GALVENO.Prestress.TendonDesignerProject;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Graph2D;
using CI.Common;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Prestress
{
  [Obsolete]
  public class SlicePositionsViewModel : ObservableCollection<SlicePositionViewModel>, IDisposable
  {
    //---------------------------------------------------------------------------------
    // EVENTS
    public delegate void SelectionChangeEventHandler(object sender, SlicePositionViewModel oldValue, SlicePositionViewModel newValue);

    public event SelectionChangeEventHandler SelectionChanged;

    //---------------------------------------------------------------------------------
    // PROPERTIES
    public SlicePositionViewModel ActualSlicePosition
    {
      get
      {
        return selectedSlicePosition;
      }
      set
      {
        // Setting the current item again does nothing. The ActualSlicePosition property change is
        // raised inside the subscriber check, so it fires only when SelectionChanged has a
        // handler.
        if (selectedSlicePosition == value)
        {
          return;
        }
        SlicePositionViewModel oldSelected = selectedSlicePosition;
        this.selectedSlicePosition = value;
        if (SelectionChanged != null)
        {
          SelectionChanged(this, oldSelected, selectedSlicePosition);

          OnPropertyChanged(new PropertyChangedEventArgs("ActualSlicePosition"));
        }
      }
    }

    public DesignBeamViewModel ActualDesignBeam
    {
      get
      {
        return actualDesignBeam;
      }
      set
      {
      }
    }

    public static SlicePositionsViewModel CreateInstance(IContainerStorage containerStorage, DesignBeamViewModel actualDesignBeam, IModeler modeler)
    {
      Dictionary<ISlicePosition, SlicePositionViewModel> newSlicePositionsMap = new Dictionary<ISlicePosition, SlicePositionViewModel>();
      // Each view model is keyed by its slice position; a position listed twice in CheckPositions
      // makes Dictionary.Add throw ArgumentException.
      CreateSlicePositionsViewModels(containerStorage, delegate(SlicePositionViewModel item)
      {
        newSlicePositionsMap.Add(item.SlicePosition, item);
      }, actualDesignBeam, modeler);

      // The base constructor copies the dictionary's values into the collection, and the
      // dictionary itself is kept for lookups.
      SlicePositionsViewModel result = new SlicePositionsViewModel(containerStorage, newSlicePositionsMap, actualDesignBeam, modeler);

      foreach (SlicePositionViewModel smv in result)
      {
        // Parents are set afterwards because the items are created before the collection exists.
        smv.SetParent(result);
      }

      return result;
    }

    public void Dispose()
    {
      this.Dispose(true);
      System.GC.SuppressFinalize(this);
    }

    public void SelectSlicePosition(ISlicePosition pos, bool notifyAlways = false)
    {
      SlicePositionViewModel selectedItem = null;
      // A null position clears the selection, while a position without a view model leaves the
      // selection unchanged.
      if (pos != null && !this.positionsViewMap.TryGetValue(pos, out selectedItem))
      {
        return;
      }
      if (notifyAlways)
      {
        // notifyAlways stays true only when the item is already selected. Then the setter below
        // returns early, so the event and property change are raised here; otherwise the setter
        // raises them and a second raise is avoided.
        notifyAlways = ActualSlicePosition == selectedItem;
      }
      SlicePositionViewModel oldSelected = ActualSlicePosition;
      ActualSlicePosition = selectedItem;
      if (notifyAlways)
      {
        SelectionChangeEventHandler selEvHandler = SelectionChanged;
        if (selEvHandler != null)
        {
          selEvHandler(this, oldSelected, selectedItem);
        }
        OnPropertyChanged(new PropertyChangedEventArgs("ActualSlicePosition"));
      }
    }

    public SlicePositionViewModel AddSlicePosition(ISlicePosition sp)
    {
      SlicePositionViewModel item;
      // An existing view model is returned as is, with no refresh of results.
      if (this.positionsViewMap.TryGetValue(sp, out item))
      {
        return item;
      }
      item = new SlicePositionViewModel(this.containerStorage, sp, this.actualDesignBeam, this.modeler);
      this.AddNewSlicePositionVM(item);
      this.actualDesignBeam.RefreshResults(true);
      return item;
    }

    public SlicePositionViewModel RemoveSlicePosition(ISlicePosition sp)
    {
      SlicePositionViewModel item;
      // An unknown position returns null, since TryGetValue leaves item at its default.
      if (this.positionsViewMap.TryGetValue(sp, out item))
      {
        this.RemoveSlicePositionVM(item);
        this.actualDesignBeam.RefreshResults(true);
      }
      return item;
    }



    //---------------------------------------------------------------------------------
    // MEMBERS

    readonly IDictionary<ISlicePosition, SlicePositionViewModel> positionsViewMap;
    readonly DesignBeamViewModel actualDesignBeam;
    SlicePositionViewModel selectedSlicePosition;

    bool disposed = false;

    IContainerStorage containerStorage;
    IModeler modeler;
    //---------------------------------------------------------------------------------
    // CONSTRUCTION
    private SlicePositionsViewModel(IContainerStorage containerStorage, IDictionary<ISlicePosition, SlicePositionViewModel> positionsViewMap,
      DesignBeamViewModel actualDesignBeam, IModeler modeler)
      : base(positionsViewMap.Values)
    {
      this.containerStorage = containerStorage;
      this.positionsViewMap = positionsViewMap;
      this.modeler = modeler;
      this.actualDesignBeam = actualDesignBeam;
    }

    /// <summary>
    /// Index is derived from the position in the list, so after any insert or removal every item is
    /// renotified, since later items shift by one.
    /// </summary>
    private void RefreshIndexes()
    {
      foreach (SlicePositionViewModel spvm in this)
      {
        spvm.NotifyPropertyChanged("Index");
      }
    }

    //---------------------------------------------------------------------------------
    // STATIC IMPLEMENTATION METHODS

    private static void CreateSlicePositionsViewModels(IContainerStorage containerStorage, Action<SlicePositionViewModel> action,
      DesignBeamViewModel actualDesignBeam, IModeler modeler)
    {
      if (actualDesignBeam == null)
      {
        return;
      }
      foreach (ISlicePosition sp in actualDesignBeam.DesignBeam.CheckPositions)
      {
        action(new SlicePositionViewModel(containerStorage, sp, actualDesignBeam, modeler));
      }
    }

    //---------------------------------------------------------------------------------
    // IMPLEMENTATION METHODS

    private void Dispose(bool disposing)
    {
      // Only records that disposal happened; no resources are released, and repeated calls change
      // nothing.
      if (!disposed)
      {
        disposed = true;
      }
    }
    //---------------------------------------------------------------------------------

    private void AddNewSlicePositionVM(SlicePositionViewModel item)
    {
      // The parent is set before the item enters the list, so Index is already valid when
      // collection change listeners read it.
      item.SetParent(this);
      base.Add(item);
      this.positionsViewMap.Add(item.SlicePosition, item);
      this.RefreshIndexes();
    }

    private void RemoveSlicePositionVM(SlicePositionViewModel item)
    {
      // Release detaches the item's self-subscription and SetParent(null) makes its Index -1
      // before it leaves the list and the dictionary.
      item.Release();
      item.SetParent(null);
      base.Remove(item);
      this.positionsViewMap.Remove(item.SlicePosition);
      this.RefreshIndexes();
    }

  }
}
