/*
 * Exposes one longitudinal reinforcement layer's wrapped object to a property grid. Each editable
 * property reads straight from Obj; its setter writes back only when the value really differs and
 * then runs MyPropertyChanged, which submits the change through the editor's current member
 * wrapper and notifies listeners. The surface choice list is a static cache shared by every
 * instance. The bar list view model is built lazily on first read. Read-only text properties
 * (TypeStr, ItemType, ReinfId) format labels from the layer and its bars.
 */
using CI.BasicTypes;
using CI.CrossSection;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBase;
using SyneLin.WsLibCssService.Grcs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Unity;

namespace SyneLin.Grcs.Member
{
  public partial class MemberGrcsLongReinfLayerVM : DiViewModel<GrcsLongReinfLayerWr>, IPGViewModelAndImage, IPGViewModel, INotifyPropertyChanged
  {
    /// <summary>
    /// Records which label set (concrete or not) the shared static surface list was last built for,
    /// so a reader with the other setting triggers a rebuild.
    /// </summary>
    private static bool mySurfaceTypeArrayIsConcrete;

    public string SurfaceType
    {
      get
      {
        // With no editor attached, Bottom is reported whatever the object holds.
        return myEditorVM != null ? this.Obj.LayerSurface.ToString() : SurfaceReinfPosition.Bottom.ToString();
      }
    }

    public MemberGrcsLongReinfLayerVM.IdNameRec[] SurfaceTypeArray
    {
      get
      {
        // The list is static and is rebuilt whenever the reading instance's concrete flag differs
        // from the one it was built for. Without an editor the non-concrete labels are used.
        bool isConcrete = this.myEditorVM != null && this.myEditorVM.GrcsMemberWr.IsConcrete;
        if (MemberGrcsLongReinfLayerVM.mySurfaceTypeArray == null || MemberGrcsLongReinfLayerVM.mySurfaceTypeArray.Count < 1 || MemberGrcsLongReinfLayerVM.mySurfaceTypeArrayIsConcrete != isConcrete)
        {
          MemberGrcsLongReinfLayerVM.mySurfaceTypeArray = new List<MemberGrcsLongReinfLayerVM.IdNameRec>();
          MemberGrcsLongReinfLayerVM.mySurfaceTypeArrayIsConcrete = isConcrete;
          if (isConcrete)
          {
            MemberGrcsLongReinfLayerVM.mySurfaceTypeArray.Add(new MemberGrcsLongReinfLayerVM.IdNameRec(0, LocalTranslationProvider.TransLog(22588)));
            MemberGrcsLongReinfLayerVM.mySurfaceTypeArray.Add(new MemberGrcsLongReinfLayerVM.IdNameRec(2, LocalTranslationProvider.TransLog(22593)));
          }
          else
          {
            MemberGrcsLongReinfLayerVM.mySurfaceTypeArray.Add(new MemberGrcsLongReinfLayerVM.IdNameRec(0, SurfaceReinfPosition.Top.ToString()));
            MemberGrcsLongReinfLayerVM.mySurfaceTypeArray.Add(new MemberGrcsLongReinfLayerVM.IdNameRec(2, SurfaceReinfPosition.Bottom.ToString()));
          }
        }
        // A new array is returned on each read, so callers cannot change the shared list through
        // it.
        return MemberGrcsLongReinfLayerVM.mySurfaceTypeArray.ToArray<MemberGrcsLongReinfLayerVM.IdNameRec>();
      }
    }

    public MemberGrcsLongReinfLayerVM.IdNameRec SurfaceTypeRec
    {
      get
      {
        MemberGrcsLongReinfLayerVM.LayerState state = new MemberGrcsLongReinfLayerVM.LayerState();
        int num;
        // Any nonzero LayerSurface maps to id 2 and zero maps to 0, matching the two ids the
        // surface list holds. For example, a stored value of 1 would also select the id-2 record.
        if (this.Obj.LayerSurface != 0)
          num = 2;
        else
          num = 0;
        state.surfaceInx = num;
        // MatchesSurface is the predicate, so the result is the first list record it accepts, or
        // the default when none does.
        return this.SurfaceTypeArray.FirstOrDefault<MemberGrcsLongReinfLayerVM.IdNameRec>(new Func<MemberGrcsLongReinfLayerVM.IdNameRec, bool>(state.MatchesSurface));
      }
      set
      {
        // The stored surface is normalised the same way as in the getter before comparing. Picking
        // the record already shown therefore causes no submit.
        if ((this.Obj.LayerSurface == 0 ? 0 : 2) == value.Id)
          return;
        // The record id is cast directly to the enum, so ids 0 and 2 become the stored surface
        // values.
        this.Obj.LayerSurface = (SurfaceReinfPosition) value.Id;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(22598));
      }
    }

    public double LayerCover
    {
      get
      {
        return this.Obj.LayerCover;
      }
      set
      {
        // Doubles are compared exactly. Any bit-level difference counts as a change and starts a
        // full submit cycle in MyPropertyChanged.
        if (this.Obj.LayerCover == value)
          return;
        this.Obj.LayerCover = value;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(22627));
      }
    }

    public int NumBarsInWave
    {
      get
      {
        return this.Obj.NumBarsInWave;
      }
      set
      {
        if (this.Obj.NumBarsInWave == value)
          return;
        this.Obj.NumBarsInWave = value;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(22648));
      }
    }

    public double ConcreteCover
    {
      get
      {
        return this.Obj.ConcreteCover;
      }
      set
      {
        if (this.Obj.ConcreteCover == value)
          return;
        this.Obj.ConcreteCover = value;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(2164));
      }
    }

    public MemberGrcsLongReinfLayerVM.IdNameRec TypeLayerDistance
    {
      get
      {
        // Looks up the record whose Id equals the stored distance type. When no record matches,
        // the default is returned.
        return this.TypeLayerDistanceArray.FirstOrDefault<MemberGrcsLongReinfLayerVM.IdNameRec>((Func<MemberGrcsLongReinfLayerVM.IdNameRec, bool>) (b => b.Id == this.Obj.TypeLayerDistance));
      }
      set
      {
        if (this.Obj.TypeLayerDistance == value.Id)
          return;
        this.Obj.TypeLayerDistance = value.Id;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(22675));
      }
    }

    public double UserLayerDistance
    {
      get
      {
        return this.Obj.UserLayerDistance;
      }
      set
      {
        if (this.Obj.UserLayerDistance == value)
          return;
        this.Obj.UserLayerDistance = value;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(22710));
      }
    }

    public string LayerSetting1
    {
      get
      {
        return this.Obj.LayerSetting1;
      }
      set
      {
        // The static string.Equals treats two nulls as equal, so setting null over null does not
        // submit.
        if (string.Equals(this.Obj.LayerSetting1, value))
          return;
        this.Obj.LayerSetting1 = value;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(22745));
      }
    }

    public string LayerSetting2
    {
      get
      {
        return this.Obj.LayerSetting2;
      }
      set
      {
        if (string.Equals(this.Obj.LayerSetting2, value))
          return;
        this.Obj.LayerSetting2 = value;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(22772));
      }
    }

    public string LayerSetting3
    {
      get
      {
        return this.Obj.LayerSetting3;
      }
      set
      {
        if (string.Equals(this.Obj.LayerSetting3, value))
          return;
        this.Obj.LayerSetting3 = value;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(22799));
      }
    }

    public string LayerSetting4
    {
      get
      {
        return this.Obj.LayerSetting4;
      }
      set
      {
        if (string.Equals(this.Obj.LayerSetting4, value))
          return;
        this.Obj.LayerSetting4 = value;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(22826));
      }
    }

    public string LayerSetting5
    {
      get
      {
        return this.Obj.LayerSetting5;
      }
      set
      {
        if (string.Equals(this.Obj.LayerSetting5, value))
          return;
        this.Obj.LayerSetting5 = value;
        this.MyPropertyChanged(LocalTranslationProvider.TransLog(22853));
      }
    }

    public string TypeStr => string.Format(LocalTranslationProvider.TransLog(33671), (object) this.ObjId);

    public string ItemType
    {
      get
      {
        // The tests run in order and the first match wins. The LayerType checks come before
        // TemplateSource, and text 2167 is the fallback label.
        if (this.Obj.LayerType == LocalTranslationProvider.TransLog(13384))
          return string.Format(LocalTranslationProvider.TransLog(33682), LocalTranslationProvider.TransLog(2181), LocalTranslationProvider.TransLog(33685));
        if (this.Obj.LayerType == LocalTranslationProvider.TransLog(22951))
          return string.Format(LocalTranslationProvider.TransLog(33682), LocalTranslationProvider.TransLog(2174), LocalTranslationProvider.TransLog(33685));
        if (this.Obj.TemplateSource != null)
        {
          if (this.Obj.TemplateSource == LocalTranslationProvider.TransLog(23014))
            return string.Format(LocalTranslationProvider.TransLog(33682), LocalTranslationProvider.TransLog(2178), LocalTranslationProvider.TransLog(33685));
        }
        if (this.Obj.TemplateSource != null)
        {
          if (this.Obj.TemplateSource == LocalTranslationProvider.TransLog(23014))
            return string.Format(LocalTranslationProvider.TransLog(33682), LocalTranslationProvider.TransLog(2170), LocalTranslationProvider.TransLog(33685));
        }
        return string.Format(LocalTranslationProvider.TransLog(33682), LocalTranslationProvider.TransLog(2167), LocalTranslationProvider.TransLog(33685));
      }
    }

    public string ReinfId
    {
      get
      {
        // Gives an empty string with no bars, the single bar's Id with one bar, and otherwise the
        // first and last Ids in list order (not the smallest and largest).
        if (this.BarsVM.Items.Any<MemberGrcsReinfBarVM>())
        {
          if (this.BarsVM.Items.Count<MemberGrcsReinfBarVM>() == 1)
            return string.Format(LocalTranslationProvider.TransLog(22152), (object) this.BarsVM.Items.First<MemberGrcsReinfBarVM>().Id);
          return string.Format(LocalTranslationProvider.TransLog(22880), (object) this.BarsVM.Items.First<MemberGrcsReinfBarVM>().Id, (object) this.BarsVM.Items.Last<MemberGrcsReinfBarVM>().Id);
        }
        return string.Empty;
      }
    }

    public DiViewModelList<MemberGrcsReinfBarVM> BarsVM
    {
      get
      {
        // The filter is attached only when the layer lists at least one bar id and no filter
        // exists yet. It is set before Initialize runs.
        if (this.myBarsVM.AddingFilter == null && this.Obj.BarIds != null && this.Obj.BarIds.Count() > 0)
          this.SetBarsFilter();
        if (!this.myBarsVM.IsInitialized)
        {
          IEnumerable<int> enumerable = this.Obj.BarIds;
          // A null id list is replaced with an empty array, so Initialize always gets a sequence.
          if (enumerable == null)
            enumerable = (IEnumerable<int>) new int[0];
          // The bar wrappers come from the container collection registered under the ReinfBar
          // name.
          this.myBarsVM.Initialize(this.Obj.Container.Resolve<IDiWrapperCollection>(TypeIdent.ReinfBar.ToString()), enumerable);
        }
        return this.myBarsVM;
      }
    }

    public void UpdateBarsVM()
    {
      this.myBarsVM.Update();
      // Reading BarsVM after Update reruns its lazy filter and initialisation checks. The returned
      // value itself is discarded.
      DiViewModelList<MemberGrcsReinfBarVM> barsVm = this.BarsVM;
    }

    private void SetBarsFilter()
    {
      // A bar id is accepted only when its wrapper, taken as a GrcsReinfBarWr, belongs to this
      // layer by LayerId.
      this.myBarsVM.AddingFilter = (Func<IDiWrapperCollection, int, bool>) ((c, id) => (c.GetWr(id) as GrcsReinfBarWr).LayerId == this.Obj.Id);
    }

    private void MyPropertyChanged(string prop)
    {
      // myEditorVM must be set here, because every setter that reaches this method dereferences
      // it.
      string str = Enums.ViewTask(TaskIdent.ModifyLongReinfLayer, LocalTranslationProvider.TransLog(22895));
      // The wrapper is marked as modified under the task label before Obj.Update recomputes and
      // before OnSubmit passes UpdateEditorState as the callback. The wrapper and view model
      // notifications come last, after the submit.
      this.myEditorVM.CurrentMemberWrapper.ModifyWrapper(str);
      this.Obj.Update();
      this.myEditorVM.CurrentMemberWrapper.OnSubmit(str, new Action<bool>(this.UpdateEditorState));
      this.OnChangeWrapper();
      this.NotifyViewModelChanged(this);
    }
  }
}
