/*
 * Shows geometry view models in a read-only grid without row indicators, sorted by ascending Id
 * and grouped into four categories by the operation Guid on each item's data. The static
 * constructor builds three Guid lists and a category table once, and these are shared by every
 * instance. Each time the items source or a data list changes, all sort and group descriptors are
 * rebuilt. GetGroupingValue maps each row to its category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using static SyneLin.Common.DataChangedEventArg;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Controls.Di;
using Telerik.Windows.Data;

namespace DRDModeler.DRDPlugIn
{
  public class DataGridBeam : DiGridView<GeomVM>
     {
    private static List<Guid> ModelOperations;
    private static List<Guid> SupportOperations;
    private static List<Guid> LDTOperations;
    /// <summary>
    /// Indexed by position: entries 0 to 2 pair with the three operation lists, and entry 3 is the
    /// fallback group.
    /// </summary>
    private static List<CategoryGroup> Categories;

    #region Constructor

    public DataGridBeam()
    {
      this.RowIndicatorVisibility = Visibility.Collapsed;
      this.IsReadOnly = true;
    }

    // group descriptions by ModelOperations, SupportOperations and LDTOperations, order els by construction ID
    static DataGridBeam()
    {
      List<Guid> modelOperations = new List<Guid>();
      // Each Guid is parsed from a string returned by QuotePlugin, so a string not in Guid format
      // makes the Guid constructor throw and type initialization fail.
      modelOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(43343)));
      modelOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(43416)));
      modelOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(43489)));
      modelOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(43562)));
      ModelOperations = modelOperations;

      List<Guid> supportOperations = new List<Guid>();
      supportOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(43635)));
      supportOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(43708)));
      supportOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(43781)));
      supportOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(43854)));
      supportOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(43927)));
      supportOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(44000)));
      SupportOperations = supportOperations;

      List<Guid> ldtOperations = new List<Guid>();
      ldtOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(44073)));
      ldtOperations.Add(new Guid(DRDModeler.OutlineTree.QuotePlugin(44146)));
      LDTOperations = ldtOperations;

      List<CategoryGroup> categories = new List<CategoryGroup>();
      categories.Add(new CategoryGroup(Properties.Resources.CategoryModel, 0));
      categories.Add(new CategoryGroup(Properties.Resources.CategorySupports, 1));
      categories.Add(new CategoryGroup(Properties.Resources.CategoryLDT, 2));
      // The fallback category is given int.MaxValue, the largest int value.
      categories.Add(new CategoryGroup(DRDModeler.OutlineTree.QuotePlugin(37742), int.MaxValue));
      Categories = categories;
    }
    #endregion Constructor

    #region Data List

    protected override void OnItemsSourceChanged(object oldValue, object newValue)
    {
      base.OnItemsSourceChanged(oldValue, newValue);
      // The descriptors are rebuilt after the base handler has run, so they apply to the new
      // source.
      this.SetSortingAndGrouping();
    }

    protected override void OnDataListChanged(string listId, Rec arg)
    {
      base.OnDataListChanged(listId, arg);
      this.SetSortingAndGrouping();
    }
    #endregion Data List
    #region Sort and Group
    private void SetSortingAndGrouping()
    {
      // remove existing description
      this.SortDescriptors.Clear();
      this.GroupDescriptors.Clear();

      // add sorting by construction Id
      SortDescriptor<object, int> csd = new SortDescriptor<object, int>();
      csd.SortingExpression = c => ((GeomVM)c).Id;
      csd.SortDirection = ListSortDirection.Ascending;
      this.SortDescriptors.Add(csd);

      // add grouping by category
      GroupDescriptor<object, CategoryGroup, int> csg = new GroupDescriptor<object, CategoryGroup, int>();
      // GetGroupingValue is evaluated for each item, and items with equal CategoryGroup results
      // share a group.
      csg.GroupingExpression = c => GetGroupingValue(c);
      this.GroupDescriptors.Add(csg);
    }

    /// <summary>
    /// The lists are checked in a fixed order and the first match wins. For example, an item whose
    /// OperationId is in SupportOperations but not ModelOperations gets Categories[1]. A non-GeomVM
    /// object, or an Id in none of the lists, gets Categories[3].
    /// </summary>
    private static CategoryGroup GetGroupingValue(object c)
    {
      GeomVM value = c as GeomVM;
      if (value != null)
      {
        if (ModelOperations.Contains(value.Data.OperationId))
          return Categories[0];

        if (SupportOperations.Contains(value.Data.OperationId))
          return Categories[1];

        if (LDTOperations.Contains(value.Data.OperationId))
          return Categories[2];
      }
      return Categories[3];
    }
    #endregion

    }
}
