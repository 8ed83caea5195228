/*
 * Reacts to changes of drawing-setup properties by matching the changed property's name against
 * StringTable entries and running a fixed sequence of calls for the first entry that matches. Most
 * branches end by invoking SingletonHolder1148 and often SingletonHolder0786 on this view model.
 * Several also send the current value's text to the plug-in owner through Harbor as an edit-box
 * control. Six branches pass a result class, the current id and a callback to StaticHolder028; the
 * callback stores the id it receives and repeats the follow-up calls. Fields read or written here
 * include isAutodesign, refreshDMSummary, myCheckMember, mySelectManager and MaterialRibbonGroup.
 */
namespace PlugIn.DesignSummary.VM
{
  using DataContract;
  using DataContract.MainSetupData;
  using System;
  using System.Windows;
  using GALVENO.StructModel.Loading;
  using SyneLin.Common.PlugIn;
  using SyneLin.Common.PlugIn.AdapterUI;
  using global::PlugIn.DesignSummary.Wrapper;
  using global::PlugIn.SteelClient;
  using global::Singletons;

  public partial class DesignSummaryEditorVM : VMController<EditDataContract, DrawingSetupWr>, IDesignSummaryEditorVM, ICombiSettingsChanged
  {
    /// <summary>
    /// The branches form one if/else chain, so at most one runs per change. Only three branches
    /// read newValue, and each unboxes it to bool or int, so for those properties newValue must be
    /// a boxed value of exactly that type or the cast throws.
    /// </summary>
    private void DrawingSetup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
    {
      // A null name matches no branch, so the handler returns before doing any StringTable
      // lookups.
      if (propName == null)
        return;

      // The owner call runs only when StaticHolder0412 finds something for myPluginOwner;
      // SingletonHolder1148 runs in either case.
      if (propName == StringTable.Get(681))
      {
        if (StaticHolder0412.Call(myPluginOwner) != null)
          ServiceHolder141.Call(StaticHolder0412.Call(myPluginOwner), SingletonHolder1206.Invoke(this));
        SingletonHolder1148.Invoke(this);
      }
      else if (propName == StringTable.Get(1381))
      {
        SingletonHolder1148.Invoke(this);
        SingletonHolder0786.Invoke(this);
      }
      else if (propName == StringTable.Get(497) || propName == StringTable.Get(735))
      {
        // While isAutodesign is set, this branch does nothing at all, so refreshDMSummary keeps
        // its current value too.
        if (isAutodesign) return;
        SingletonHolder1148.Invoke(this);
        SingletonHolder0786.Invoke(this);
        // The value's ToString text is paired with a StringTable key by SentinelHolder023 and
        // handed to the owner with ControlType.EditBox; the same pattern recurs in later branches.
        Harbor.Call(myPluginOwner,
          SentinelHolder023.Invoke(StringTable.Get(1763), SingletonHolder0095.Call(ViewModelAccessor.Invoke(this)).ToString()),
          ControlType.EditBox, null, null);
        // If refreshDMSummary was cleared before this change, DrawingRefresher is skipped once.
        // The flag is then set back to true, so the next change does refresh.
        if (refreshDMSummary)
          DrawingRefresher.Invoke(this);
        refreshDMSummary = true;
        Ingot.Invoke(this, StringTable.Get(1812));
        Ingot.Invoke(this, StringTable.Get(1865));
      }
      else if (propName == StringTable.Get(652))
      {
        SingletonHolder1148.Invoke(this);
        SingletonHolder0786.Invoke(this);
        Harbor.Call(myPluginOwner,
          SentinelHolder023.Invoke(StringTable.Get(1910), SingletonHolder1332.Call(ViewModelAccessor.Invoke(this)).ToString()),
          ControlType.EditBox, null, null);
        // Unlike the branch above, this one refreshes every time and does not check isAutodesign.
        DrawingRefresher.Invoke(this);
      }
      else if (propName == StringTable.Get(619))
      {
        SingletonHolder1148.Invoke(this);
        SingletonHolder0786.Invoke(this);
        Harbor.Call(myPluginOwner,
          SentinelHolder023.Invoke(StringTable.Get(1965), Holder51.Call(ViewModelAccessor.Invoke(this)).ToString()),
          ControlType.EditBox, null, null);
        DrawingRefresher.Invoke(this);
        // The six Ingot calls run only after the refresh, in this order; the last two use the same
        // keys as the branch above.
        Ingot.Invoke(this, StringTable.Get(2024));
        Ingot.Invoke(this, StringTable.Get(2063));
        Ingot.Invoke(this, StringTable.Get(2098));
        Ingot.Invoke(this, StringTable.Get(2135));
        Ingot.Invoke(this, StringTable.Get(1812));
        Ingot.Invoke(this, StringTable.Get(1865));
        // The ribbon group is collapsed when either owner lookup returns null or the appearance is
        // UserDefined, and shown otherwise. A null MaterialRibbonGroup is left alone in both
        // cases.
        if (StaticHolder0412.Call(myPluginOwner) == null || InstanceHolder0314.Call(myPluginOwner) == null
          || Holder51.Call(ViewModelAccessor.Invoke(this)) == Appearance.UserDefined)
        {
          if (MaterialRibbonGroup != null)
            MaterialRibbonGroup.Visibility = Visibility.Collapsed;
        }
        else if (MaterialRibbonGroup != null)
        {
          MaterialRibbonGroup.Visibility = Visibility.Visible;
        }
      }
      else if (propName == StringTable.Get(478))
      {
        // Unboxing throws if newValue is null or not a bool.
        SingletonHolder0445.Call(myPluginOwner, (bool)newValue);
      }
      else if (propName == StringTable.Get(457))
      {
        double value = Spindle.Invoke(this);
        // double.ToString uses the current culture, so the decimal separator in the text follows
        // the thread's culture setting.
        Harbor.Call(myPluginOwner, SentinelHolder023.Invoke(StringTable.Get(2182), value.ToString()), ControlType.EditBox, null, null);
        SingletonHolder1148.Invoke(this);
      }
      else if (propName == StringTable.Get(582))
      {
        double value = SharedHolder49.Call(ViewModelAccessor.Invoke(this));
        Harbor.Call(myPluginOwner, SentinelHolder023.Invoke(StringTable.Get(2205), value.ToString()), ControlType.EditBox, null, null);
        SingletonHolder1148.Invoke(this);
      }
      else if (propName == StringTable.Get(520))
      {
        // bool.ToString produces "True" or "False"; that text is what Harbor receives.
        bool flag = Singleton136.Call(ViewModelAccessor.Invoke(this));
        Harbor.Call(myPluginOwner, SentinelHolder023.Invoke(StringTable.Get(2268), flag.ToString()), ControlType.EditBox, null, null);
        SingletonHolder1148.Invoke(this);
      }
      else if (propName == StringTable.Get(541))
      {
        bool flag = SingletonHolder0355.Call(ViewModelAccessor.Invoke(this));
        Harbor.Call(myPluginOwner, SentinelHolder023.Invoke(StringTable.Get(2323), flag.ToString()), ControlType.EditBox, null, null);
        SingletonHolder1148.Invoke(this);
      }
      else if (propName == StringTable.Get(1396))
      {
        // The lambda captures this. Its body runs only when StaticHolder028 invokes it with a new
        // id, and nothing after this call in the handler waits for it.
        StaticHolder028.Call(StaticInstanceHolder022.Invoke(this), TypeResultsClass.LoadCase, StringTable.Get(1396),
          InstanceHolder045.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this))), newId =>
          {
            // The id is stored before the notification and the two follow-up calls, so those calls
            // see the new id.
            SharedHolder026.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this)), newId);
            Ingot.Invoke(this, StringTable.Get(1249));
            SingletonHolder1148.Invoke(this);
            SingletonHolder0786.Invoke(this);
          });
      }
      else if (propName == StringTable.Get(1431))
      {
        StaticHolder028.Call(StaticInstanceHolder022.Invoke(this), TypeResultsClass.Combination, StringTable.Get(1431),
          SingletonHolder0434.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this))), newId =>
          {
            Trellis.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this)), newId);
            Ingot.Invoke(this, StringTable.Get(2533));
            SingletonHolder1148.Invoke(this);
            SingletonHolder0786.Invoke(this);
          });
      }
      else if (propName == StringTable.Get(1486))
      {
        StaticHolder028.Call(StaticInstanceHolder022.Invoke(this), TypeResultsClass.Envelope, StringTable.Get(1486),
          SingletonHolder0467.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this))), newId =>
          {
            InstanceHolder64.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this)), newId);
            Ingot.Invoke(this, StringTable.Get(2592));
            SingletonHolder1148.Invoke(this);
            SingletonHolder0786.Invoke(this);
          });
      }
      else if (propName == StringTable.Get(1584))
      {
        StaticHolder028.Call(StaticInstanceHolder022.Invoke(this), TypeResultsClass.LoadGroup, StringTable.Get(1584),
          Holder116.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this))), newId =>
          {
            ServiceHolder023.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this)), newId);
            Ingot.Invoke(this, StringTable.Get(2645));
            SingletonHolder1148.Invoke(this);
            SingletonHolder0786.Invoke(this);
          });
      }
      else if (propName == StringTable.Get(1649))
      {
        StaticHolder028.Call(StaticInstanceHolder022.Invoke(this), TypeResultsClass.CombiUls, StringTable.Get(1649),
          HarborLedger.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this))), newId =>
          {
            InstanceHolder0554.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this)), newId);
            // The three combination branches notify through SingletonHolder0125 on the
            // StaticInstanceHolder022 result rather than through Ingot.
            SingletonHolder0125.Call(StaticInstanceHolder022.Invoke(this), StringTable.Get(2714));
            SingletonHolder1148.Invoke(this);
            SingletonHolder0786.Invoke(this);
          });
      }
      else if (propName == StringTable.Get(1700))
      {
        StaticHolder028.Call(StaticInstanceHolder022.Invoke(this), TypeResultsClass.CombiSls, StringTable.Get(1700),
          SentinelHolder098.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this))), newId =>
          {
            MaterialKeySetter.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this)), newId);
            SingletonHolder0125.Call(StaticInstanceHolder022.Invoke(this), StringTable.Get(2769));
            SingletonHolder1148.Invoke(this);
            SingletonHolder0786.Invoke(this);
          });
      }
      else if (propName == StringTable.Get(1535))
      {
        StaticHolder028.Call(StaticInstanceHolder022.Invoke(this), TypeResultsClass.CombiAcc, StringTable.Get(1535),
          InstanceHolder026.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this))), newId =>
          {
            SingletonHolder44.Call(StaticHolder037.Call(InstanceHolder0995.Invoke(this)), newId);
            SingletonHolder0125.Call(StaticInstanceHolder022.Invoke(this), StringTable.Get(2836));
            SingletonHolder1148.Invoke(this);
            SingletonHolder0786.Invoke(this);
          });
      }
      else if (propName == StringTable.Get(718))
      {
        // If the checked member already carries the requested id, the handler returns and no
        // selection is issued. With no checked member, the selection always proceeds. newValue
        // must be a boxed int here.
        if (myCheckMember != null)
          if (SingletonHolder0085.Call(myCheckMember) == (int)newValue) return;
        // mySelectManager is copied into a local before the identifier is built, and that local is
        // what receives the selection call.
        IItemSelectionsManager selectionsManager = mySelectManager;
        // A new identifier is filled with a StringTable key and the requested id before being
        // passed on.
        ModelItemIdentifier identifier = Singleton116.Invoke();
        SharedHolder1262.Call(identifier, StringTable.Get(752));
        SharedHolder61.Call(identifier, (int)newValue);
        // The identifier goes to the selection manager with null as the third argument.
        SingletonHolder0432.Call(selectionsManager, identifier, null);
      }
    }
  }
}
